using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace AlreTia.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
	public class Resources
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
					resourceMan = new ResourceManager("AlreTia.Properties.Resources", typeof(Resources).Assembly);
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

		public static Bitmap error_red_12X12
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("error_red_12X12", resourceCulture);
			}
		}

		public static Bitmap ExcelIndividuell
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("ExcelIndividuell", resourceCulture);
			}
		}

		public static Bitmap Excelgemeinsam
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("Excelgemeinsam", resourceCulture);
			}
		}
	}
}
