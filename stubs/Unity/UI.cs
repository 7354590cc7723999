// Stand-in for Unity's UI (UnityEngine.UI), TextMeshPro and the MaterialUI dialog, which can't be had here: the
// components that the game's screens hold, as plain values. It also declares the namespaces that the scripts import
// and use nothing of, since an empty namespace of another assembly does not exist for the compiler.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class InputField : Component
	{
		public string text = "";
	}

	public class Toggle : Component
	{
		public bool isOn;
	}

	public class Scrollbar : Component
	{
		public float value;
	}

	public class Image : Component
	{
	}
}

namespace TMPro
{
	public class TextMeshProUGUI : UnityEngine.Component
	{
		public string text;
	}
}

namespace MaterialUI
{
	public class DialogBoxConfig : UnityEngine.Component
	{
		public bool isOpen { get; private set; }

		public void Open() => isOpen = true;
		public void Close() => isOpen = false;
	}
}

namespace UnityEngine.Networking { }
namespace UnityEngine.EventSystems { }
namespace UnityEngine.SocialPlatforms.Impl { }
namespace SimpleJSON { }
namespace CodeStage.AntiCheat.ObscuredTypes { }
