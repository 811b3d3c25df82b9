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
				if (object.ReferenceEquals(Icons.resourceMan, null))
				{
					Icons.resourceMan = new ResourceManager("AlreTia.Icons", typeof(Icons).Assembly);
				}
				return Icons.resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get
			{
				return Icons.resourceCulture;
			}
			set
			{
				Icons.resourceCulture = value;
			}
		}

		public static Bitmap Error_18
		{
			get
			{
				object @object = Icons.ResourceManager.GetObject("Error_18", Icons.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap error_red_12X12
		{
			get
			{
				object @object = Icons.ResourceManager.GetObject("error_red_12X12", Icons.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap PlayHS
		{
			get
			{
				object @object = Icons.ResourceManager.GetObject("PlayHS", Icons.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap PauseHS
		{
			get
			{
				object @object = Icons.ResourceManager.GetObject("PauseHS", Icons.resourceCulture);
				return (Bitmap)@object;
			}
		}
	}
}
