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
				if (object.ReferenceEquals(Resources.resourceMan, null))
				{
					Resources.resourceMan = new ResourceManager("AlreTia.Properties.Resources", typeof(Resources).Assembly);
				}
				return Resources.resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get
			{
				return Resources.resourceCulture;
			}
			set
			{
				Resources.resourceCulture = value;
			}
		}

		public static Bitmap error_red_12X12
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("error_red_12X12", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap ExcelIndividuell
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("ExcelIndividuell", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Excelgemeinsam
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("Excelgemeinsam", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
	}
}
