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
				if (object.ReferenceEquals(Options.resourceMan, null))
				{
					ResourceManager resourceManager = new ResourceManager("AlreTia.Options", typeof(AlreTia.Options).Assembly);
					AlreTia.Options.resourceMan = resourceManager;
				}
				return AlreTia.Options.resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get
			{
				return AlreTia.Options.resourceCulture;
			}
			set
			{
				AlreTia.Options.resourceCulture = value;
			}
		}

		public static AnchorStyles btnChangeProfilePath_Anchor
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("btnChangeProfilePath.Anchor", AlreTia.Options.resourceCulture);
				return (AnchorStyles)@object;
			}
		}

		public static Point btnChangeProfilePath_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("btnChangeProfilePath.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size btnChangeProfilePath_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("btnChangeProfilePath.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int btnChangeProfilePath_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("btnChangeProfilePath.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string btnChangeProfilePath_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("btnChangeProfilePath.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string btnChangeProfilePath_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("btnChangeProfilePath.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static AnchorStyles btnClose_Anchor
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("btnClose.Anchor", AlreTia.Options.resourceCulture);
				return (AnchorStyles)@object;
			}
		}

		public static Point btnClose_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("btnClose.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size btnClose_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("btnClose.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int btnClose_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("btnClose.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string btnClose_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("btnClose.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string btnClose_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("btnClose.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static AnchorStyles btnLogPath_Anchor
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("btnLogPath.Anchor", AlreTia.Options.resourceCulture);
				return (AnchorStyles)@object;
			}
		}

		public static Point btnLogPath_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("btnLogPath.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size btnLogPath_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("btnLogPath.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int btnLogPath_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("btnLogPath.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string btnLogPath_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("btnLogPath.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string btnLogPath_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("btnLogPath.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static bool cBElapsed_AutoSize
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("cBElapsed.AutoSize", AlreTia.Options.resourceCulture);
				return (bool)@object;
			}
		}

		public static Point cBElapsed_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("cBElapsed.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size cBElapsed_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("cBElapsed.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int cBElapsed_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("cBElapsed.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string cBElapsed_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("cBElapsed.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string cBElapsed_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("cBElapsed.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static bool cBRememberLastLogSettings_AutoSize
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("cBRememberLastLogSettings.AutoSize", AlreTia.Options.resourceCulture);
				return (bool)@object;
			}
		}

		public static Point cBRememberLastLogSettings_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("cBRememberLastLogSettings.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size cBRememberLastLogSettings_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("cBRememberLastLogSettings.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int cBRememberLastLogSettings_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("cBRememberLastLogSettings.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string cBRememberLastLogSettings_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("cBRememberLastLogSettings.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string cBRememberLastLogSettings_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("cBRememberLastLogSettings.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static bool cBuseLastProfile_AutoSize
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("cBuseLastProfile.AutoSize", AlreTia.Options.resourceCulture);
				return (bool)@object;
			}
		}

		public static Point cBuseLastProfile_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("cBuseLastProfile.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size cBuseLastProfile_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("cBuseLastProfile.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int cBuseLastProfile_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("cBuseLastProfile.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string cBuseLastProfile_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("cBuseLastProfile.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string cBuseLastProfile_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("cBuseLastProfile.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static bool cBuseLastProfilePath_AutoSize
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("cBuseLastProfilePath.AutoSize", AlreTia.Options.resourceCulture);
				return (bool)@object;
			}
		}

		public static Point cBuseLastProfilePath_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("cBuseLastProfilePath.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size cBuseLastProfilePath_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("cBuseLastProfilePath.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int cBuseLastProfilePath_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("cBuseLastProfilePath.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string cBuseLastProfilePath_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("cBuseLastProfilePath.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string cBuseLastProfilePath_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("cBuseLastProfilePath.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static string folderBrowserDialog_SelectedPath
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("folderBrowserDialog.SelectedPath", AlreTia.Options.resourceCulture);
			}
		}

		public static Point folderBrowserDialog_TrayLocation
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("folderBrowserDialog.TrayLocation", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static DockStyle gBMeasurementData_Dock
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("gBMeasurementData.Dock", AlreTia.Options.resourceCulture);
				return (DockStyle)@object;
			}
		}

		public static Point gBMeasurementData_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("gBMeasurementData.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size gBMeasurementData_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("gBMeasurementData.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int gBMeasurementData_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("gBMeasurementData.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string gBMeasurementData_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("gBMeasurementData.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string gBMeasurementData_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("gBMeasurementData.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static bool lblLogIntervalMin_AutoSize
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblLogIntervalMin.AutoSize", AlreTia.Options.resourceCulture);
				return (bool)@object;
			}
		}

		public static Point lblLogIntervalMin_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblLogIntervalMin.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size lblLogIntervalMin_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblLogIntervalMin.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int lblLogIntervalMin_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblLogIntervalMin.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string lblLogIntervalMin_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("lblLogIntervalMin.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string lblLogIntervalMin_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("lblLogIntervalMin.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static bool lblStandardLogDuration_AutoSize
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardLogDuration.AutoSize", AlreTia.Options.resourceCulture);
				return (bool)@object;
			}
		}

		public static Point lblStandardLogDuration_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardLogDuration.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size lblStandardLogDuration_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardLogDuration.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int lblStandardLogDuration_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardLogDuration.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string lblStandardLogDuration_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("lblStandardLogDuration.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string lblStandardLogDuration_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("lblStandardLogDuration.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static bool lblStandardLogInterval_AutoSize
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardLogInterval.AutoSize", AlreTia.Options.resourceCulture);
				return (bool)@object;
			}
		}

		public static Point lblStandardLogInterval_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardLogInterval.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size lblStandardLogInterval_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardLogInterval.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int lblStandardLogInterval_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardLogInterval.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string lblStandardLogInterval_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("lblStandardLogInterval.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string lblStandardLogInterval_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("lblStandardLogInterval.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static bool lblStandardLogPath_AutoSize
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardLogPath.AutoSize", AlreTia.Options.resourceCulture);
				return (bool)@object;
			}
		}

		public static Point lblStandardLogPath_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardLogPath.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size lblStandardLogPath_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardLogPath.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int lblStandardLogPath_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardLogPath.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string lblStandardLogPath_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("lblStandardLogPath.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static System.Drawing.ContentAlignment lblStandardLogPath_TextAlign
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardLogPath.TextAlign", AlreTia.Options.resourceCulture);
				return (System.Drawing.ContentAlignment)@object;
			}
		}

		public static string lblStandardLogPath_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("lblStandardLogPath.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static bool lblStandardLogWriteInterval_AutoSize
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardLogWriteInterval.AutoSize", AlreTia.Options.resourceCulture);
				return (bool)@object;
			}
		}

		public static Point lblStandardLogWriteInterval_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardLogWriteInterval.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size lblStandardLogWriteInterval_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardLogWriteInterval.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int lblStandardLogWriteInterval_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardLogWriteInterval.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string lblStandardLogWriteInterval_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("lblStandardLogWriteInterval.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string lblStandardLogWriteInterval_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("lblStandardLogWriteInterval.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static bool lblStandardProfilePath_AutoSize
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardProfilePath.AutoSize", AlreTia.Options.resourceCulture);
				return (bool)@object;
			}
		}

		public static Point lblStandardProfilePath_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardProfilePath.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size lblStandardProfilePath_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardProfilePath.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int lblStandardProfilePath_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("lblStandardProfilePath.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string lblStandardProfilePath_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("lblStandardProfilePath.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string lblStandardProfilePath_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("lblStandardProfilePath.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static Point nudLogIntervalMin_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("nudLogIntervalMin.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size nudLogIntervalMin_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("nudLogIntervalMin.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int nudLogIntervalMin_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("nudLogIntervalMin.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string nudLogIntervalMin_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("nudLogIntervalMin.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static AnchorStyles panelProfilePath_Anchor
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("panelProfilePath.Anchor", AlreTia.Options.resourceCulture);
				return (AnchorStyles)@object;
			}
		}

		public static Point panelProfilePath_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("panelProfilePath.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size panelProfilePath_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("panelProfilePath.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int panelProfilePath_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("panelProfilePath.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string panelProfilePath_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("panelProfilePath.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static Point panelStandardLogging_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("panelStandardLogging.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size panelStandardLogging_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("panelStandardLogging.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int panelStandardLogging_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("panelStandardLogging.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string panelStandardLogging_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("panelStandardLogging.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static Point pBExcelFormat_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("pBExcelFormat.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size pBExcelFormat_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("pBExcelFormat.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int pBExcelFormat_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("pBExcelFormat.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string pBExcelFormat_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("pBExcelFormat.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static bool pBExcelFormat_Visible
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("pBExcelFormat.Visible", AlreTia.Options.resourceCulture);
				return (bool)@object;
			}
		}

		public static bool rBDataFormat1_AutoSize
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("rBDataFormat1.AutoSize", AlreTia.Options.resourceCulture);
				return (bool)@object;
			}
		}

		public static Point rBDataFormat1_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("rBDataFormat1.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size rBDataFormat1_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("rBDataFormat1.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int rBDataFormat1_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("rBDataFormat1.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string rBDataFormat1_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("rBDataFormat1.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string rBDataFormat1_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("rBDataFormat1.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static bool rBDataFormat2_AutoSize
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("rBDataFormat2.AutoSize", AlreTia.Options.resourceCulture);
				return (bool)@object;
			}
		}

		public static Point rBDataFormat2_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("rBDataFormat2.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size rBDataFormat2_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("rBDataFormat2.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int rBDataFormat2_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("rBDataFormat2.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string rBDataFormat2_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("rBDataFormat2.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string rBDataFormat2_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("rBDataFormat2.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static Point tabC1_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("tabC1.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size tabC1_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("tabC1.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int tabC1_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("tabC1.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string tabC1_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("tabC1.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static Point tabPageLogging_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("tabPageLogging.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Padding tabPageLogging_Padding
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("tabPageLogging.Padding", AlreTia.Options.resourceCulture);
				return (Padding)@object;
			}
		}

		public static Size tabPageLogging_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("tabPageLogging.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int tabPageLogging_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("tabPageLogging.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string tabPageLogging_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("tabPageLogging.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string tabPageLogging_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("tabPageLogging.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static Point tabPageProfile_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("tabPageProfile.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Padding tabPageProfile_Padding
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("tabPageProfile.Padding", AlreTia.Options.resourceCulture);
				return (Padding)@object;
			}
		}

		public static Size tabPageProfile_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("tabPageProfile.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int tabPageProfile_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("tabPageProfile.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string tabPageProfile_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("tabPageProfile.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string tabPageProfile_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("tabPageProfile.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static Point toolTip1_TrayLocation
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("toolTip1.TrayLocation", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Point txtStandardLogDuration_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("txtStandardLogDuration.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size txtStandardLogDuration_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("txtStandardLogDuration.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int txtStandardLogDuration_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("txtStandardLogDuration.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string txtStandardLogDuration_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("txtStandardLogDuration.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string txtStandardLogDuration_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("txtStandardLogDuration.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static Point txtStandardLogInterval_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("txtStandardLogInterval.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size txtStandardLogInterval_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("txtStandardLogInterval.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int txtStandardLogInterval_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("txtStandardLogInterval.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string txtStandardLogInterval_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("txtStandardLogInterval.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string txtStandardLogInterval_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("txtStandardLogInterval.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static AnchorStyles txtStandardLogPath_Anchor
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("txtStandardLogPath.Anchor", AlreTia.Options.resourceCulture);
				return (AnchorStyles)@object;
			}
		}

		public static Point txtStandardLogPath_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("txtStandardLogPath.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size txtStandardLogPath_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("txtStandardLogPath.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int txtStandardLogPath_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("txtStandardLogPath.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string txtStandardLogPath_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("txtStandardLogPath.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static Point txtStandardLogWriteInterval_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("txtStandardLogWriteInterval.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size txtStandardLogWriteInterval_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("txtStandardLogWriteInterval.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int txtStandardLogWriteInterval_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("txtStandardLogWriteInterval.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string txtStandardLogWriteInterval_Text
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("txtStandardLogWriteInterval.Text", AlreTia.Options.resourceCulture);
			}
		}

		public static string txtStandardLogWriteInterval_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("txtStandardLogWriteInterval.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		public static AnchorStyles txtStandardProfilePath_Anchor
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("txtStandardProfilePath.Anchor", AlreTia.Options.resourceCulture);
				return (AnchorStyles)@object;
			}
		}

		public static Point txtStandardProfilePath_Location
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("txtStandardProfilePath.Location", AlreTia.Options.resourceCulture);
				return (Point)@object;
			}
		}

		public static Size txtStandardProfilePath_Size
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("txtStandardProfilePath.Size", AlreTia.Options.resourceCulture);
				return (Size)@object;
			}
		}

		public static int txtStandardProfilePath_TabIndex
		{
			get
			{
				object @object = AlreTia.Options.ResourceManager.GetObject("txtStandardProfilePath.TabIndex", AlreTia.Options.resourceCulture);
				return (int)@object;
			}
		}

		public static string txtStandardProfilePath_ToolTip
		{
			get
			{
				return AlreTia.Options.ResourceManager.GetString("txtStandardProfilePath.ToolTip", AlreTia.Options.resourceCulture);
			}
		}

		internal Options()
		{
		}
	}
}
