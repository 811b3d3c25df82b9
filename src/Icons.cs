using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace AlreTia
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
	public class Icons
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					resourceMan = new ResourceManager("AlreTia.Icons", typeof(Icons).Assembly);
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		public static Bitmap Error_18
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("Error_18", resourceCulture);
			}
		}

		public static Bitmap error_red_12X12
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("error_red_12X12", resourceCulture);
			}
		}

		public static Bitmap PlayHS
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("PlayHS", resourceCulture);
			}
		}

		public static Bitmap PauseHS
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("PauseHS", resourceCulture);
			}
		}
	}
}
