using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;

namespace AlreTia
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
	public class Options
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
					resourceMan = new ResourceManager("AlreTia.Options", typeof(Options).Assembly);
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

		public static AnchorStyles btnChangeProfilePath_Anchor
		{
			get
			{
				return (AnchorStyles)ResourceManager.GetObject("btnChangeProfilePath.Anchor", resourceCulture);
			}
		}

		public static Point btnChangeProfilePath_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("btnChangeProfilePath.Location", resourceCulture);
			}
		}

		public static Size btnChangeProfilePath_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("btnChangeProfilePath.Size", resourceCulture);
			}
		}

		public static int btnChangeProfilePath_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("btnChangeProfilePath.TabIndex", resourceCulture);
			}
		}

		public static string btnChangeProfilePath_Text
		{
			get
			{
				return ResourceManager.GetString("btnChangeProfilePath.Text", resourceCulture);
			}
		}

		public static string btnChangeProfilePath_ToolTip
		{
			get
			{
				return ResourceManager.GetString("btnChangeProfilePath.ToolTip", resourceCulture);
			}
		}

		public static AnchorStyles btnClose_Anchor
		{
			get
			{
				return (AnchorStyles)ResourceManager.GetObject("btnClose.Anchor", resourceCulture);
			}
		}

		public static Point btnClose_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("btnClose.Location", resourceCulture);
			}
		}

		public static Size btnClose_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("btnClose.Size", resourceCulture);
			}
		}

		public static int btnClose_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("btnClose.TabIndex", resourceCulture);
			}
		}

		public static string btnClose_Text
		{
			get
			{
				return ResourceManager.GetString("btnClose.Text", resourceCulture);
			}
		}

		public static string btnClose_ToolTip
		{
			get
			{
				return ResourceManager.GetString("btnClose.ToolTip", resourceCulture);
			}
		}

		public static AnchorStyles btnLogPath_Anchor
		{
			get
			{
				return (AnchorStyles)ResourceManager.GetObject("btnLogPath.Anchor", resourceCulture);
			}
		}

		public static Point btnLogPath_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("btnLogPath.Location", resourceCulture);
			}
		}

		public static Size btnLogPath_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("btnLogPath.Size", resourceCulture);
			}
		}

		public static int btnLogPath_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("btnLogPath.TabIndex", resourceCulture);
			}
		}

		public static string btnLogPath_Text
		{
			get
			{
				return ResourceManager.GetString("btnLogPath.Text", resourceCulture);
			}
		}

		public static string btnLogPath_ToolTip
		{
			get
			{
				return ResourceManager.GetString("btnLogPath.ToolTip", resourceCulture);
			}
		}

		public static bool cBElapsed_AutoSize
		{
			get
			{
				return (bool)ResourceManager.GetObject("cBElapsed.AutoSize", resourceCulture);
			}
		}

		public static Point cBElapsed_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("cBElapsed.Location", resourceCulture);
			}
		}

		public static Size cBElapsed_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("cBElapsed.Size", resourceCulture);
			}
		}

		public static int cBElapsed_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("cBElapsed.TabIndex", resourceCulture);
			}
		}

		public static string cBElapsed_Text
		{
			get
			{
				return ResourceManager.GetString("cBElapsed.Text", resourceCulture);
			}
		}

		public static string cBElapsed_ToolTip
		{
			get
			{
				return ResourceManager.GetString("cBElapsed.ToolTip", resourceCulture);
			}
		}

		public static bool cBRememberLastLogSettings_AutoSize
		{
			get
			{
				return (bool)ResourceManager.GetObject("cBRememberLastLogSettings.AutoSize", resourceCulture);
			}
		}

		public static Point cBRememberLastLogSettings_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("cBRememberLastLogSettings.Location", resourceCulture);
			}
		}

		public static Size cBRememberLastLogSettings_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("cBRememberLastLogSettings.Size", resourceCulture);
			}
		}

		public static int cBRememberLastLogSettings_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("cBRememberLastLogSettings.TabIndex", resourceCulture);
			}
		}

		public static string cBRememberLastLogSettings_Text
		{
			get
			{
				return ResourceManager.GetString("cBRememberLastLogSettings.Text", resourceCulture);
			}
		}

		public static string cBRememberLastLogSettings_ToolTip
		{
			get
			{
				return ResourceManager.GetString("cBRememberLastLogSettings.ToolTip", resourceCulture);
			}
		}

		public static bool cBuseLastProfile_AutoSize
		{
			get
			{
				return (bool)ResourceManager.GetObject("cBuseLastProfile.AutoSize", resourceCulture);
			}
		}

		public static Point cBuseLastProfile_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("cBuseLastProfile.Location", resourceCulture);
			}
		}

		public static Size cBuseLastProfile_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("cBuseLastProfile.Size", resourceCulture);
			}
		}

		public static int cBuseLastProfile_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("cBuseLastProfile.TabIndex", resourceCulture);
			}
		}

		public static string cBuseLastProfile_Text
		{
			get
			{
				return ResourceManager.GetString("cBuseLastProfile.Text", resourceCulture);
			}
		}

		public static string cBuseLastProfile_ToolTip
		{
			get
			{
				return ResourceManager.GetString("cBuseLastProfile.ToolTip", resourceCulture);
			}
		}

		public static bool cBuseLastProfilePath_AutoSize
		{
			get
			{
				return (bool)ResourceManager.GetObject("cBuseLastProfilePath.AutoSize", resourceCulture);
			}
		}

		public static Point cBuseLastProfilePath_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("cBuseLastProfilePath.Location", resourceCulture);
			}
		}

		public static Size cBuseLastProfilePath_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("cBuseLastProfilePath.Size", resourceCulture);
			}
		}

		public static int cBuseLastProfilePath_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("cBuseLastProfilePath.TabIndex", resourceCulture);
			}
		}

		public static string cBuseLastProfilePath_Text
		{
			get
			{
				return ResourceManager.GetString("cBuseLastProfilePath.Text", resourceCulture);
			}
		}

		public static string cBuseLastProfilePath_ToolTip
		{
			get
			{
				return ResourceManager.GetString("cBuseLastProfilePath.ToolTip", resourceCulture);
			}
		}

		public static string folderBrowserDialog_SelectedPath
		{
			get
			{
				return ResourceManager.GetString("folderBrowserDialog.SelectedPath", resourceCulture);
			}
		}

		public static Point folderBrowserDialog_TrayLocation
		{
			get
			{
				return (Point)ResourceManager.GetObject("folderBrowserDialog.TrayLocation", resourceCulture);
			}
		}

		public static DockStyle gBMeasurementData_Dock
		{
			get
			{
				return (DockStyle)ResourceManager.GetObject("gBMeasurementData.Dock", resourceCulture);
			}
		}

		public static Point gBMeasurementData_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("gBMeasurementData.Location", resourceCulture);
			}
		}

		public static Size gBMeasurementData_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("gBMeasurementData.Size", resourceCulture);
			}
		}

		public static int gBMeasurementData_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("gBMeasurementData.TabIndex", resourceCulture);
			}
		}

		public static string gBMeasurementData_Text
		{
			get
			{
				return ResourceManager.GetString("gBMeasurementData.Text", resourceCulture);
			}
		}

		public static string gBMeasurementData_ToolTip
		{
			get
			{
				return ResourceManager.GetString("gBMeasurementData.ToolTip", resourceCulture);
			}
		}

		public static bool lblLogIntervalMin_AutoSize
		{
			get
			{
				return (bool)ResourceManager.GetObject("lblLogIntervalMin.AutoSize", resourceCulture);
			}
		}

		public static Point lblLogIntervalMin_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("lblLogIntervalMin.Location", resourceCulture);
			}
		}

		public static Size lblLogIntervalMin_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("lblLogIntervalMin.Size", resourceCulture);
			}
		}

		public static int lblLogIntervalMin_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("lblLogIntervalMin.TabIndex", resourceCulture);
			}
		}

		public static string lblLogIntervalMin_Text
		{
			get
			{
				return ResourceManager.GetString("lblLogIntervalMin.Text", resourceCulture);
			}
		}

		public static string lblLogIntervalMin_ToolTip
		{
			get
			{
				return ResourceManager.GetString("lblLogIntervalMin.ToolTip", resourceCulture);
			}
		}

		public static bool lblStandardLogDuration_AutoSize
		{
			get
			{
				return (bool)ResourceManager.GetObject("lblStandardLogDuration.AutoSize", resourceCulture);
			}
		}

		public static Point lblStandardLogDuration_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("lblStandardLogDuration.Location", resourceCulture);
			}
		}

		public static Size lblStandardLogDuration_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("lblStandardLogDuration.Size", resourceCulture);
			}
		}

		public static int lblStandardLogDuration_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("lblStandardLogDuration.TabIndex", resourceCulture);
			}
		}

		public static string lblStandardLogDuration_Text
		{
			get
			{
				return ResourceManager.GetString("lblStandardLogDuration.Text", resourceCulture);
			}
		}

		public static string lblStandardLogDuration_ToolTip
		{
			get
			{
				return ResourceManager.GetString("lblStandardLogDuration.ToolTip", resourceCulture);
			}
		}

		public static bool lblStandardLogInterval_AutoSize
		{
			get
			{
				return (bool)ResourceManager.GetObject("lblStandardLogInterval.AutoSize", resourceCulture);
			}
		}

		public static Point lblStandardLogInterval_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("lblStandardLogInterval.Location", resourceCulture);
			}
		}

		public static Size lblStandardLogInterval_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("lblStandardLogInterval.Size", resourceCulture);
			}
		}

		public static int lblStandardLogInterval_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("lblStandardLogInterval.TabIndex", resourceCulture);
			}
		}

		public static string lblStandardLogInterval_Text
		{
			get
			{
				return ResourceManager.GetString("lblStandardLogInterval.Text", resourceCulture);
			}
		}

		public static string lblStandardLogInterval_ToolTip
		{
			get
			{
				return ResourceManager.GetString("lblStandardLogInterval.ToolTip", resourceCulture);
			}
		}

		public static bool lblStandardLogPath_AutoSize
		{
			get
			{
				return (bool)ResourceManager.GetObject("lblStandardLogPath.AutoSize", resourceCulture);
			}
		}

		public static Point lblStandardLogPath_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("lblStandardLogPath.Location", resourceCulture);
			}
		}

		public static Size lblStandardLogPath_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("lblStandardLogPath.Size", resourceCulture);
			}
		}

		public static int lblStandardLogPath_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("lblStandardLogPath.TabIndex", resourceCulture);
			}
		}

		public static string lblStandardLogPath_Text
		{
			get
			{
				return ResourceManager.GetString("lblStandardLogPath.Text", resourceCulture);
			}
		}

		public static System.Drawing.ContentAlignment lblStandardLogPath_TextAlign
		{
			get
			{
				return (System.Drawing.ContentAlignment)ResourceManager.GetObject("lblStandardLogPath.TextAlign", resourceCulture);
			}
		}

		public static string lblStandardLogPath_ToolTip
		{
			get
			{
				return ResourceManager.GetString("lblStandardLogPath.ToolTip", resourceCulture);
			}
		}

		public static bool lblStandardLogWriteInterval_AutoSize
		{
			get
			{
				return (bool)ResourceManager.GetObject("lblStandardLogWriteInterval.AutoSize", resourceCulture);
			}
		}

		public static Point lblStandardLogWriteInterval_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("lblStandardLogWriteInterval.Location", resourceCulture);
			}
		}

		public static Size lblStandardLogWriteInterval_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("lblStandardLogWriteInterval.Size", resourceCulture);
			}
		}

		public static int lblStandardLogWriteInterval_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("lblStandardLogWriteInterval.TabIndex", resourceCulture);
			}
		}

		public static string lblStandardLogWriteInterval_Text
		{
			get
			{
				return ResourceManager.GetString("lblStandardLogWriteInterval.Text", resourceCulture);
			}
		}

		public static string lblStandardLogWriteInterval_ToolTip
		{
			get
			{
				return ResourceManager.GetString("lblStandardLogWriteInterval.ToolTip", resourceCulture);
			}
		}

		public static bool lblStandardProfilePath_AutoSize
		{
			get
			{
				return (bool)ResourceManager.GetObject("lblStandardProfilePath.AutoSize", resourceCulture);
			}
		}

		public static Point lblStandardProfilePath_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("lblStandardProfilePath.Location", resourceCulture);
			}
		}

		public static Size lblStandardProfilePath_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("lblStandardProfilePath.Size", resourceCulture);
			}
		}

		public static int lblStandardProfilePath_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("lblStandardProfilePath.TabIndex", resourceCulture);
			}
		}

		public static string lblStandardProfilePath_Text
		{
			get
			{
				return ResourceManager.GetString("lblStandardProfilePath.Text", resourceCulture);
			}
		}

		public static string lblStandardProfilePath_ToolTip
		{
			get
			{
				return ResourceManager.GetString("lblStandardProfilePath.ToolTip", resourceCulture);
			}
		}

		public static Point nudLogIntervalMin_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("nudLogIntervalMin.Location", resourceCulture);
			}
		}

		public static Size nudLogIntervalMin_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("nudLogIntervalMin.Size", resourceCulture);
			}
		}

		public static int nudLogIntervalMin_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("nudLogIntervalMin.TabIndex", resourceCulture);
			}
		}

		public static string nudLogIntervalMin_ToolTip
		{
			get
			{
				return ResourceManager.GetString("nudLogIntervalMin.ToolTip", resourceCulture);
			}
		}

		public static AnchorStyles panelProfilePath_Anchor
		{
			get
			{
				return (AnchorStyles)ResourceManager.GetObject("panelProfilePath.Anchor", resourceCulture);
			}
		}

		public static Point panelProfilePath_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("panelProfilePath.Location", resourceCulture);
			}
		}

		public static Size panelProfilePath_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("panelProfilePath.Size", resourceCulture);
			}
		}

		public static int panelProfilePath_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("panelProfilePath.TabIndex", resourceCulture);
			}
		}

		public static string panelProfilePath_ToolTip
		{
			get
			{
				return ResourceManager.GetString("panelProfilePath.ToolTip", resourceCulture);
			}
		}

		public static Point panelStandardLogging_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("panelStandardLogging.Location", resourceCulture);
			}
		}

		public static Size panelStandardLogging_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("panelStandardLogging.Size", resourceCulture);
			}
		}

		public static int panelStandardLogging_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("panelStandardLogging.TabIndex", resourceCulture);
			}
		}

		public static string panelStandardLogging_ToolTip
		{
			get
			{
				return ResourceManager.GetString("panelStandardLogging.ToolTip", resourceCulture);
			}
		}

		public static Point pBExcelFormat_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("pBExcelFormat.Location", resourceCulture);
			}
		}

		public static Size pBExcelFormat_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("pBExcelFormat.Size", resourceCulture);
			}
		}

		public static int pBExcelFormat_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("pBExcelFormat.TabIndex", resourceCulture);
			}
		}

		public static string pBExcelFormat_ToolTip
		{
			get
			{
				return ResourceManager.GetString("pBExcelFormat.ToolTip", resourceCulture);
			}
		}

		public static bool pBExcelFormat_Visible
		{
			get
			{
				return (bool)ResourceManager.GetObject("pBExcelFormat.Visible", resourceCulture);
			}
		}

		public static bool rBDataFormat1_AutoSize
		{
			get
			{
				return (bool)ResourceManager.GetObject("rBDataFormat1.AutoSize", resourceCulture);
			}
		}

		public static Point rBDataFormat1_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("rBDataFormat1.Location", resourceCulture);
			}
		}

		public static Size rBDataFormat1_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("rBDataFormat1.Size", resourceCulture);
			}
		}

		public static int rBDataFormat1_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("rBDataFormat1.TabIndex", resourceCulture);
			}
		}

		public static string rBDataFormat1_Text
		{
			get
			{
				return ResourceManager.GetString("rBDataFormat1.Text", resourceCulture);
			}
		}

		public static string rBDataFormat1_ToolTip
		{
			get
			{
				return ResourceManager.GetString("rBDataFormat1.ToolTip", resourceCulture);
			}
		}

		public static bool rBDataFormat2_AutoSize
		{
			get
			{
				return (bool)ResourceManager.GetObject("rBDataFormat2.AutoSize", resourceCulture);
			}
		}

		public static Point rBDataFormat2_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("rBDataFormat2.Location", resourceCulture);
			}
		}

		public static Size rBDataFormat2_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("rBDataFormat2.Size", resourceCulture);
			}
		}

		public static int rBDataFormat2_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("rBDataFormat2.TabIndex", resourceCulture);
			}
		}

		public static string rBDataFormat2_Text
		{
			get
			{
				return ResourceManager.GetString("rBDataFormat2.Text", resourceCulture);
			}
		}

		public static string rBDataFormat2_ToolTip
		{
			get
			{
				return ResourceManager.GetString("rBDataFormat2.ToolTip", resourceCulture);
			}
		}

		public static Point tabC1_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("tabC1.Location", resourceCulture);
			}
		}

		public static Size tabC1_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("tabC1.Size", resourceCulture);
			}
		}

		public static int tabC1_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("tabC1.TabIndex", resourceCulture);
			}
		}

		public static string tabC1_ToolTip
		{
			get
			{
				return ResourceManager.GetString("tabC1.ToolTip", resourceCulture);
			}
		}

		public static Point tabPageLogging_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("tabPageLogging.Location", resourceCulture);
			}
		}

		public static Padding tabPageLogging_Padding
		{
			get
			{
				return (Padding)ResourceManager.GetObject("tabPageLogging.Padding", resourceCulture);
			}
		}

		public static Size tabPageLogging_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("tabPageLogging.Size", resourceCulture);
			}
		}

		public static int tabPageLogging_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("tabPageLogging.TabIndex", resourceCulture);
			}
		}

		public static string tabPageLogging_Text
		{
			get
			{
				return ResourceManager.GetString("tabPageLogging.Text", resourceCulture);
			}
		}

		public static string tabPageLogging_ToolTip
		{
			get
			{
				return ResourceManager.GetString("tabPageLogging.ToolTip", resourceCulture);
			}
		}

		public static Point tabPageProfile_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("tabPageProfile.Location", resourceCulture);
			}
		}

		public static Padding tabPageProfile_Padding
		{
			get
			{
				return (Padding)ResourceManager.GetObject("tabPageProfile.Padding", resourceCulture);
			}
		}

		public static Size tabPageProfile_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("tabPageProfile.Size", resourceCulture);
			}
		}

		public static int tabPageProfile_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("tabPageProfile.TabIndex", resourceCulture);
			}
		}

		public static string tabPageProfile_Text
		{
			get
			{
				return ResourceManager.GetString("tabPageProfile.Text", resourceCulture);
			}
		}

		public static string tabPageProfile_ToolTip
		{
			get
			{
				return ResourceManager.GetString("tabPageProfile.ToolTip", resourceCulture);
			}
		}

		public static Point toolTip1_TrayLocation
		{
			get
			{
				return (Point)ResourceManager.GetObject("toolTip1.TrayLocation", resourceCulture);
			}
		}

		public static Point txtStandardLogDuration_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("txtStandardLogDuration.Location", resourceCulture);
			}
		}

		public static Size txtStandardLogDuration_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("txtStandardLogDuration.Size", resourceCulture);
			}
		}

		public static int txtStandardLogDuration_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("txtStandardLogDuration.TabIndex", resourceCulture);
			}
		}

		public static string txtStandardLogDuration_Text
		{
			get
			{
				return ResourceManager.GetString("txtStandardLogDuration.Text", resourceCulture);
			}
		}

		public static string txtStandardLogDuration_ToolTip
		{
			get
			{
				return ResourceManager.GetString("txtStandardLogDuration.ToolTip", resourceCulture);
			}
		}

		public static Point txtStandardLogInterval_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("txtStandardLogInterval.Location", resourceCulture);
			}
		}

		public static Size txtStandardLogInterval_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("txtStandardLogInterval.Size", resourceCulture);
			}
		}

		public static int txtStandardLogInterval_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("txtStandardLogInterval.TabIndex", resourceCulture);
			}
		}

		public static string txtStandardLogInterval_Text
		{
			get
			{
				return ResourceManager.GetString("txtStandardLogInterval.Text", resourceCulture);
			}
		}

		public static string txtStandardLogInterval_ToolTip
		{
			get
			{
				return ResourceManager.GetString("txtStandardLogInterval.ToolTip", resourceCulture);
			}
		}

		public static AnchorStyles txtStandardLogPath_Anchor
		{
			get
			{
				return (AnchorStyles)ResourceManager.GetObject("txtStandardLogPath.Anchor", resourceCulture);
			}
		}

		public static Point txtStandardLogPath_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("txtStandardLogPath.Location", resourceCulture);
			}
		}

		public static Size txtStandardLogPath_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("txtStandardLogPath.Size", resourceCulture);
			}
		}

		public static int txtStandardLogPath_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("txtStandardLogPath.TabIndex", resourceCulture);
			}
		}

		public static string txtStandardLogPath_ToolTip
		{
			get
			{
				return ResourceManager.GetString("txtStandardLogPath.ToolTip", resourceCulture);
			}
		}

		public static Point txtStandardLogWriteInterval_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("txtStandardLogWriteInterval.Location", resourceCulture);
			}
		}

		public static Size txtStandardLogWriteInterval_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("txtStandardLogWriteInterval.Size", resourceCulture);
			}
		}

		public static int txtStandardLogWriteInterval_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("txtStandardLogWriteInterval.TabIndex", resourceCulture);
			}
		}

		public static string txtStandardLogWriteInterval_Text
		{
			get
			{
				return ResourceManager.GetString("txtStandardLogWriteInterval.Text", resourceCulture);
			}
		}

		public static string txtStandardLogWriteInterval_ToolTip
		{
			get
			{
				return ResourceManager.GetString("txtStandardLogWriteInterval.ToolTip", resourceCulture);
			}
		}

		public static AnchorStyles txtStandardProfilePath_Anchor
		{
			get
			{
				return (AnchorStyles)ResourceManager.GetObject("txtStandardProfilePath.Anchor", resourceCulture);
			}
		}

		public static Point txtStandardProfilePath_Location
		{
			get
			{
				return (Point)ResourceManager.GetObject("txtStandardProfilePath.Location", resourceCulture);
			}
		}

		public static Size txtStandardProfilePath_Size
		{
			get
			{
				return (Size)ResourceManager.GetObject("txtStandardProfilePath.Size", resourceCulture);
			}
		}

		public static int txtStandardProfilePath_TabIndex
		{
			get
			{
				return (int)ResourceManager.GetObject("txtStandardProfilePath.TabIndex", resourceCulture);
			}
		}

		public static string txtStandardProfilePath_ToolTip
		{
			get
			{
				return ResourceManager.GetString("txtStandardProfilePath.ToolTip", resourceCulture);
			}
		}

		internal Options()
		{
		}
	}
}
