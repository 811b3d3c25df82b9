/*
 * Writes logged channel series to a log file, either as delimited text (.csv with ';', .txt with a
 * tab) or as a .xlsx workbook through OfficeOpenXml. The constructor picks a directory from the
 * user settings. SetFilePath, SetFileExtension and SetFileName are refused once IsCreated is true,
 * so they must be called before CreateFile. CreateFile writes the header, either one text line or
 * a new worksheet with header rows, and records Headerrows, Firstrow and ExcelColumns. Each
 * WriteLog call then appends samples from index LinesWritten up to the shortest series and
 * advances LinesWritten; the text path keeps its StreamWriter open, while the workbook is
 * reopened, saved and disposed on every call. Channel renames queued in ChangeNameInFile reach the
 * workbook header on the next write, and DumpLogToXLS writes every point to a fresh sheet of a
 * given file in one pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OA = OfficeOpenXml;
using OS = OfficeOpenXml.Style;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using syteNix;
using AlreTia.Devices;

namespace AlreTia.LogJob
{
  class LogJobToFile
  {
    /// <summary>
    /// Exposes the static map from extension to field separator; ".xlsx" maps to an empty string
    /// because the workbook path writes cells, not separated text.
    /// </summary>
    public Dictionary<String, String> AllowedFileTypes
    {
      get
      {
        return allowedfiletypes;
      }
    }

    /// <summary>
    /// Name of the logfile
    /// </summary>
    public String FileName { get; private set; }

    /// <summary>
    /// Path of the logfile
    /// </summary>
    public String FilePath { get; private set; }

    /// <summary>
    /// Logfile is currently in the progress of being written to
    /// </summary>
    public bool WritingLog { get; private set; }
    /// <summary>
    /// everything has been written without any failures
    /// </summary>
    public bool AllDataSaved { get; private set; }


    /// <summary>
    /// Kind of logfile
    /// </summary>
    public String FileType
    {
      get
      {
        return filetype;
      }
      set
      {
        // Values not in the map are ignored, e.g. ".xls" leaves filetype as it was; unlike
        // SetFileExtension, this setter does not look at IsCreated.
        if (allowedfiletypes.ContainsKey(value))
        {
          filetype = value;
        }
      }
    }

    /// <summary>
    /// logfile has been created successfully
    /// </summary>
    public bool IsCreated { get; private set; }

    /// <summary>
    /// Allows to append data (for Excel sheets only)
    /// </summary>
    public bool AllowAppend
    {
      get
      {
        return allowappend;
      }
      set
      {
        // The flag is judged against the file type at the moment of setting: setting true while
        // the type is ".csv" stores false, and a later switch to ".xlsx" does not turn it back on.
        // SetFileName reads its own parameter, not this property.
        if (filetype.Equals(".xlsx"))
        {
          allowappend = value;
        }
        else
        {
          allowappend = false;
        }
      }
    }

    /// <summary>
    /// number of lines of data written to the logfile
    /// </summary>
    public int LinesWritten { get; private set; }
       

    /// <summary>
    /// Set or reset the writing of the first line containing channel names
    /// </summary>
    public bool WriteHeader
    {
      get
      {
        return writeheader;
      }
      set
      {
        // Once the file exists the setter silently keeps the old value.
        if (!IsCreated)
        {
          writeheader = value;
        }
      }
    }
    private char pathsep;
    private string filetype;
    private bool allowappend;
    private bool writeheader;

    /// <summary>
    /// Writer for .txt and .csv, opened in CreateLogTXT and kept open across every later
    /// WriteLogToTXT call.
    /// </summary>
    private StreamWriter outputfile;
    /// <summary>
    /// Workbook package; every Excel method opens it from the path and disposes it again before
    /// returning, so it is not held between calls.
    /// </summary>
    private OA.ExcelPackage exceloutputfile;
    /// <summary>
    /// Sheet name chosen in CreateLogExcel; WriteLogToXLS looks the sheet up again by this name on
    /// every write.
    /// </summary>
    private string excelsheetname;
    /// <summary>
    /// Row of the last header line as returned by the header builders: 5 for both layouts, so
    /// channel names sit in row Headerrows - 1 = 4.
    /// </summary>
    private int Headerrows;
    /// <summary>
    /// First data row, Headerrows + 1 = 6; sample i lands on sheet row i + Firstrow.
    /// </summary>
    private int Firstrow;
    /// <summary>
    /// Maps each series to its sheet column as recorded by the header builders: common layout puts
    /// series k (0-based) in column k + 2, individual layout puts its time in odd column 2k + 1.
    /// Only the common writers read it.
    /// </summary>
    private Dictionary<Seriesclass, int> ExcelColumns = new Dictionary<Seriesclass, int>();
    /// <summary>
    /// Supplies the job name, interval, the LogElapsed switch and the LockChannels object that all
    /// data loops lock on.
    /// </summary>
    private LogJobclass logjob;
    /// <summary>
    /// Read once from the user settings in the constructor; true gives each series its own time
    /// column, false shares one time column.
    /// </summary>
    private bool IndividualTimeColumns;
    private bool mSaveMilliSeconds = false;

    /// <summary>
    /// Pairs of channel and its old name; the next workbook write dequeues all of them and replaces
    /// the old name in the header with the channel's current Name. Text files do not read this
    /// queue.
    /// </summary>
    public Queue<KeyValuePair<Channelclass, string>> ChangeNameInFile = new Queue<KeyValuePair<Channelclass, string>>();

    private static readonly Dictionary<string, string> allowedfiletypes = new Dictionary<string, string>{{ ".csv", ";" }, { ".txt", "\t" }, { ".xlsx", ""}};

    public bool SaveMilliSeconds
    {
      get { return mSaveMilliSeconds; }
      set { mSaveMilliSeconds = value; }
    }

    // ----------------------------------------------------------------------------

    public LogJobToFile(LogJobclass LogJob)
    {
      // The log job is kept for its name, interval, time mode and lock.
      logjob = LogJob;
      pathsep = Path.DirectorySeparatorChar;

      // Either reuses the last directory or the standard one, both made absolute.
      if (MainFrm.FT_UserData.Log_UseLastLogSettings)
      {
        FilePath = Path.GetFullPath(MainFrm.FT_UserData.Log_LastLogPath);
      }
      else
      {
        FilePath = Path.GetFullPath(MainFrm.FT_UserData.Log_StandardLogPath);
      }

      // A missing directory is created; if creation fails with one of the two caught exceptions,
      // the user's Personal folder is used instead. Other exceptions are not caught here.
      if (!Directory.Exists(FilePath))
      {
        try
        {
          Directory.CreateDirectory(FilePath);
        }
        catch (DirectoryNotFoundException)
        {
          FilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }
        catch (ArgumentException)
        {
          FilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }
      }

      // New instances default to a workbook, not created, no append, nothing written.
      filetype = ".xlsx";
      IsCreated = false;
      allowappend = false;
      LinesWritten = 0;

      IndividualTimeColumns = MainFrm.FT_UserData.Log_IndividualTimeColumns;
    }

    // ----------------------------------------------------------------------------

    public bool SetFileName(String filename, bool AllowAppend)
    {
      // An empty name is rejected and FileName keeps its old value.
      if (filename == String.Empty)
      {
        return false;
      }
      if (IsCreated)
      {
        return false;
      }

      // The existence check uses the current filetype, so the extension must be set first. An
      // existing file is only accepted for appending into a workbook: "run1" with ".txt" already
      // on disk returns false, while "run1.xlsx" with AllowAppend true is accepted and later gets
      // a new sheet.
      if (File.Exists(Path.Combine(FilePath, filename + filetype)))
      {
        if (!(AllowAppend & filetype == ".xlsx"))
        {
          return false;
        }
      }
      FileName = filename;

      return true;
    }

    // ----------------------------------------------------------------------------

    public bool SetFileExtension(String newFileExtension)
    {
      if (IsCreated)
      {
        return false;
      }
      // Empty and unknown extensions are refused, so filetype always stays a key of
      // allowedfiletypes.
      if (newFileExtension == String.Empty)
      {
        return false;
      }

      if (!allowedfiletypes.ContainsKey(newFileExtension))
      {
        return false;
      }
      filetype = newFileExtension;
      return true;
    }

    // ----------------------------------------------------------------------------

    public bool SetFilePath(String newPathName)
    {
      if (IsCreated)
      {
        return false;
      }
      if (newPathName == String.Empty)
      {
        return false;
      }

      // A missing directory is created; on the two caught failures FilePath stays unchanged and
      // false is returned.
      if (!Directory.Exists(newPathName))
      {
        try
        {
          Directory.CreateDirectory(newPathName);
        }
        catch (DirectoryNotFoundException)
        {
          return false;
        }
        catch (ArgumentException)
        {
          return false;
        }
      }
      // Stored as given, without the GetFullPath step the constructor uses.
      FilePath = newPathName;
      return true;
    }

    // ----------------------------------------------------------------------------

    public bool CreateFile(List<Seriesclass> channellogs)
    {
      // A package whose workbook has no worksheets resets IsCreated, so the header is built again
      // below.
      if (exceloutputfile != null)
      {
        if (exceloutputfile.Workbook.Worksheets.Count == 0)
        {
          IsCreated = false;
        }
      }
      // Repeated calls after success do nothing and report true.
      if (IsCreated)
      {
        return true;
      }

      // .txt and .csv share one writer; only the separator taken from allowedfiletypes differs.
      switch (filetype)
      {
        case ".xlsx":
          return CreateLogExcel(channellogs);
        case ".txt":
          return CreateLogTXT(channellogs);
        case ".csv":
          return CreateLogTXT(channellogs);
      }

      COMclass.Fehler.Enqueue(DateTime.Now + " Logfiletype unbekannt: " + filetype + "!");
      return false;
    }

    // ----------------------------------------------------------------------------

    bool CreateLogTXT(List<Seriesclass> channellogs)
    {
      // Full path is FilePath plus FileName plus extension, e.g. "run1" and ".csv" give "run1.csv"
      // in that folder.
      String filepathname = Path.Combine(FilePath, FileName + filetype).ToString();
      try
      {
        // Opens in append mode with UTF-16 (UnicodeEncoding) text; existing content is kept and
        // new lines go after it.
        outputfile = new StreamWriter(filepathname, true, new UnicodeEncoding());
      }
      catch (ArgumentException)
      {
        // Each open failure queues a message on COMclass.Fehler and returns false with IsCreated
        // left false, so CreateFile can be tried again.
        COMclass.Fehler.Enqueue(DateTime.Now + " Pfad des Logfiles ist leer oder ungültig:" + Environment.NewLine + filepathname);
        return false;
      }
      catch (DirectoryNotFoundException)
      {
        COMclass.Fehler.Enqueue(DateTime.Now + " Pfad des Logfiles nicht gefunden:" + Environment.NewLine + filepathname);
        return false;
      }
      catch (PathTooLongException)
      {
        COMclass.Fehler.Enqueue(DateTime.Now + " Pfad des Logfiles ist zu lang:" + Environment.NewLine + filepathname);
        return false;
      }
      catch (IOException)
      {
        COMclass.Fehler.Enqueue(DateTime.Now + " Pfad des Logfiles enthält ungültige Zeichen:" + Environment.NewLine + filepathname);
        return false;
      }
      catch (UnauthorizedAccessException)
      {
        COMclass.Fehler.Enqueue(DateTime.Now + " Zugriff verweigert:" + Environment.NewLine + filepathname);
        return false;
      }

      string line = "";

      string trennzeichen;
      try
      {
        // Single throws InvalidOperationException when no key matches; the result is the separator
        // for the current extension.
        KeyValuePair<string, string> LinQ = allowedfiletypes.Single(LogFiletype => LogFiletype.Key.Equals(filetype));
        trennzeichen = LinQ.Value;
      }
      catch (ArgumentNullException)
      {
        COMclass.Fehler.Enqueue(DateTime.Now + " Logtype ist leer oder nicht korrekt: " + filetype);
        return false;
      }
      catch (InvalidOperationException)
      {
        COMclass.Fehler.Enqueue(DateTime.Now + " Logtype ist nicht in der Auflistung gültiger: " + filetype);
        return false;
      }

      // Each series adds a "time" column and a name column, e.g. channels A and B as .csv give
      // "time;A;time;B;"; the trailing separator matches the data lines of WriteLogToTXT.
      foreach (Seriesclass point in channellogs)
      {
        line += "time" + trennzeichen + point.Name + trennzeichen;
      }

      try
      {
        // Flushing puts the header on disk immediately, since the writer stays open for later
        // writes.
        outputfile.WriteLine(line);
        outputfile.Flush();
      }
      catch (ObjectDisposedException)
      {
        COMclass.Fehler.Enqueue(DateTime.Now + " Logfile wurde wieder geschlossen:" + Environment.NewLine + filepathname);
        return false;
      }
      catch (IOException)
      {
        COMclass.Fehler.Enqueue(DateTime.Now + " E/A-Fehler:" + Environment.NewLine + filepathname);
        return false;
      }

      COMclass.Fehler.Enqueue(DateTime.Now + " Logfile erfolgreich erstellt:" + Environment.NewLine + filepathname);
      // IsCreated is only set once the header line is on disk.
      IsCreated = true;
      return true;
    }

    // ----------------------------------------------------------------------------

    private bool CreateLogExcel(List<Seriesclass> channellogs)
    {
      String FileNamePath = Path.Combine(FilePath, FileName + filetype);

      try
      {
        // OfficeOpenXml loads the file when it exists, otherwise starts an empty workbook that
        // Save creates.
        exceloutputfile = new OA.ExcelPackage(new FileInfo(FileNamePath));
      }
      catch (System.ArgumentException)
      {
        COMclass.Fehler.Enqueue(DateTime.Now + " ArgumentException: Konnte Excel-File '" + FileNamePath + "' nicht erzeugen!");
        return false;
      }
      catch (System.IO.IOException)
      {
        // A locked file shows a modal dialog instead of queuing a message, and creation fails.
        MessageBox.Show("Bitte schließen Sie Excel, in dem die gewählte Datei geöffnet ist!", "Fehler!", MessageBoxButtons.OK);
        return false;
      }
      exceloutputfile.Workbook.Properties.Comments = "Dalvino AG AlreTia using EPP plus";
      var timeprecise = new DateTimePrecise(10);


      // add a new worksheet to the empty workbook
      int i = exceloutputfile.Workbook.Worksheets.Count(); i++;
      // Sheet name is year-month-day, then existing sheet count + 1, then the job name, with no
      // zero padding; a workbook with 2 sheets and job "Oven" gives a name ending in " 3 Oven".
      string newname = timeprecise.Now.Year + "-" + timeprecise.Now.Month + "-" + timeprecise.Now.Day + " " + i + " " + logjob.Name;

      // Worksheet names are limited to 31 characters, so the tail of the job name may be cut.
      if (newname.Length > 31)
      {
        newname = newname.Substring(0, 31);
      }
      excelsheetname = newname;

      // Add throws InvalidOperationException for a name already in the workbook; the counter is
      // raised and the name rebuilt and cut to 31 until Add succeeds.
      bool test = false;
      do
      {
        try
        {
          exceloutputfile.Workbook.Worksheets.Add(excelsheetname);
          test = true;
        }
        catch (InvalidOperationException)
        {
          i++;
          excelsheetname = timeprecise.Now.Year + "-" + timeprecise.Now.Month + "-" + timeprecise.Now.Day + " " + i + " " + logjob.Name;
          if (excelsheetname.Length > 31)
          {
            excelsheetname = excelsheetname.Substring(0, 31);
          }
        }
      }
      while (!test);

      // The sheet just added is the last one in the collection.
      OA.ExcelWorksheet excelsheet = exceloutputfile.Workbook.Worksheets.Last();
      if (excelsheet == null)
      {
        return false;
      }

      excelsheet.Name = excelsheetname;

      // The layout here must match the writer chosen in WriteLogToXLS, since both read the same
      // IndividualTimeColumns.
      if (IndividualTimeColumns)
      {
        Headerrows = CreateExcelHeaderIndividual(excelsheet, channellogs, true);
      }
      else
      {
        Headerrows = CreateExcelHeaderCommon(excelsheet, channellogs, true);
      }

      // Firstrow and Headerrows are shared with the write methods, which address rows relative to
      // them.
      Firstrow = Headerrows + 1;

      // The package is saved and released here; WriteLogToXLS reopens the file by path for each
      // write.
      exceloutputfile.Save();
      exceloutputfile.Dispose();
      COMclass.Fehler.Enqueue(DateTime.Now + " Logfile erfolgreich erstellt:" + Environment.NewLine + FileNamePath);
      IsCreated = true;
      return true;
    }

    // ----------------------------------------------------------------------------

    private int CreateExcelHeaderIndividual(OA.ExcelWorksheet excelsheet, List<Seriesclass> channellogs, bool CheckList)
    {
      // Each series takes two columns, time in an odd column and its value right of it: A in 1-2,
      // B in 3-4.
      short ColumnCounter = 1;

      foreach (var point in channellogs)
      {
        excelsheet.Column(ColumnCounter).Width = 20;

        // "[h]" lets elapsed hours run past 24 instead of wrapping to a day.
        if (logjob.LogElapsed == true)
        {
          excelsheet.Column(ColumnCounter).Style.Numberformat.Format = "[h]:mm:ss";
        }
        else
        {
          if (mSaveMilliSeconds)
          {
            excelsheet.Column(ColumnCounter).Style.Numberformat.Format = "dd.mm.yyy hh:mm:ss.000";
          }
          else
          {
            excelsheet.Column(ColumnCounter).Style.Numberformat.Format = "dd.mm.yyy hh:mm:ss";
          }
        }

        // Values use one decimal with a °C suffix as a cell format, so the cells hold plain
        // numbers.
        excelsheet.Column(ColumnCounter + 1).Style.Numberformat.Format = "0.0 °C";
        ColumnCounter += 2;
      }

      // Row 1: a title with the application version merged over columns 1 to 4.
      int rows = 1;
      excelsheet.Cells[rows, 1, rows, 4].Merge = true;
      excelsheet.Cells[rows, 1].Value = "Dalvino AG, Belsator-Assistent 2" + " (" + Application.ProductVersion.ToString() + ")";
      rows++;

      excelsheet.Cells[rows, 1, rows + 1, 2].Style.Font.Bold = true;
      excelsheet.Cells[rows, 1].Value = logjob.Name;
      excelsheet.Cells[rows, 3].Value = "Datum:";
      // The creation time is stored as an OLE Automation date number so the date format below
      // applies to it.
      excelsheet.Cells[rows, 4].Value = new DateTimePrecise(10).Now.ToOADate();

      excelsheet.Cells[rows, 4, rows, 5].Style.Numberformat.Format = "dd.mm.yyy hh:mm:ss";
      excelsheet.Cells[rows, 4, rows, 5].Merge = true;
      rows++;

      excelsheet.Cells[rows, 1].Value = "Intervall:";
      // Row 3: the log interval in whole seconds, e.g. 1.5 s is displayed as 2.
      excelsheet.Cells[rows, 2].Value = logjob.LogInterval.TotalSeconds;
      excelsheet.Cells[rows, 2].Style.Numberformat.Format = "0";
      rows++;

      // Row 4 holds each series name merged over its pair of columns; row 5 labels the time and
      // temperature columns.
      ColumnCounter = 1;
      foreach (var point in channellogs)
      {
        excelsheet.Cells[rows, ColumnCounter, rows, ColumnCounter + 1].Merge = true;
        excelsheet.Cells[rows, ColumnCounter, rows, ColumnCounter + 1].Style.Font.Bold = true;
        excelsheet.Cells[rows, ColumnCounter, rows, ColumnCounter + 1].Style.HorizontalAlignment = OS.ExcelHorizontalAlignment.Center;

        excelsheet.Cells[rows, ColumnCounter].Value = point.Name;
        excelsheet.Cells[rows + 1, ColumnCounter].Value = "Datum / Uhrzeit";
        excelsheet.Cells[rows + 1, ColumnCounter + 1].Value = "Temperatur";

        // AutoFit widens the value column to its content with a minimum width of 8.7.
        excelsheet.Column(ColumnCounter + 1).AutoFit(8.7);
        if(CheckList)
        {
          // Only CreateFile fills ExcelColumns (CheckList true). A header created again sets the
          // columns of the same series anew.
          ExcelColumns[point] = ColumnCounter;
        }
        ColumnCounter += 2;
      }
      // Returns 5, the last header row; data then starts at row 6.
      return rows + 1;
    }

    // ----------------------------------------------------------------------------

    private int CreateExcelHeaderCommon(OA.ExcelWorksheet excelsheet, List<Seriesclass> channellogs, bool CheckList)
    {
      // Column 1 is the single shared time column; its format follows LogElapsed and
      // mSaveMilliSeconds as in the individual layout.
      excelsheet.Column(1).Width = 20;
      if (logjob.LogElapsed == true)
      {
        excelsheet.Column(1).Style.Numberformat.Format = "[h]:mm:ss";
      }
      else
      {
        if (mSaveMilliSeconds)
        {
          excelsheet.Column(1).Style.Numberformat.Format = "dd.mm.yyy hh:mm:ss.000";
        }
        else
        {
          excelsheet.Column(1).Style.Numberformat.Format = "dd.mm.yyy hh:mm:ss";
        }
      }

      // Channel value columns start at 2, one per series.
      short ColumnCounter = 2;

      foreach (var point in channellogs)
      {
        excelsheet.Column(ColumnCounter).Style.Numberformat.Format = "0.0 °C";
        ColumnCounter++;
      }

      int rows = 1;
      excelsheet.Cells[rows, 1, rows, 4].Merge = true;
      excelsheet.Cells[rows, 1].Value = "Dalvino AG, Belsator-Assistent 2" + " (" + Application.ProductVersion.ToString() + ")";
      rows++;

      excelsheet.Cells[rows, 1, rows + 1, 2].Style.Font.Bold = true;
      excelsheet.Cells[rows, 1].Value = logjob.Name;
      excelsheet.Cells[rows, 3].Value = "Datum:";
      excelsheet.Cells[rows, 4].Value = new DateTimePrecise(10).Now.ToOADate();

      excelsheet.Cells[rows, 4, rows, 5].Merge = true;
      excelsheet.Cells[rows, 4, rows, 5].Style.Numberformat.Format = "dd.mm.yyy hh:mm:ss";
      rows++;

      excelsheet.Cells[rows, 1].Value = "Intervall:";
      excelsheet.Cells[rows, 2].Value = logjob.LogInterval.TotalSeconds;
      excelsheet.Cells[rows, 2].Style.Numberformat.Format = "0";
      rows++;


      // The time column label in row 5 depends on whether elapsed time or wall-clock time is
      // logged.
      if (logjob.LogElapsed == true)
      {
        excelsheet.Cells[rows + 1, 1].Value = "Zeit";
      }
      else
      {
        excelsheet.Cells[rows + 1, 1].Value = "Datum / Uhrzeit";
      }

      // Names go in row 4 from column 2 on, e.g. series A, B, C land in columns 2, 3 and 4, which
      // ExcelColumns records.
      ColumnCounter = 2;
      foreach (var point in channellogs)
      {
        excelsheet.Cells[rows, ColumnCounter].Style.Font.Bold = true;
        excelsheet.Cells[rows, ColumnCounter].Style.HorizontalAlignment = OS.ExcelHorizontalAlignment.Center;

        excelsheet.Cells[rows, ColumnCounter].Value = point.Name;
        excelsheet.Cells[rows + 1, ColumnCounter].Value = "Temperatur";

        excelsheet.Column(ColumnCounter).AutoFit(8.7);
        if (CheckList)
        {
          ExcelColumns[point] = ColumnCounter;
        }
        ColumnCounter++;
      }
      // Also returns 5, so both layouts share Headerrows 5 and Firstrow 6.
      return rows + 1;
    }

    // ----------------------------------------------------------------------------

    public void WriteLog(List<Seriesclass> channellogs)
    {
      // WritingLog is true while a write is in progress.
      WritingLog = true;
      // An empty list writes nothing; the writers below index channellogs[0] and depend on at
      // least one series.
      if (channellogs.Count == 0)
      {
        return;
      }

      switch (FileType)
      {
        case ".txt":
          WriteLogToTXT(channellogs);
          break;
        case ".xlsx":
          WriteLogToXLS(channellogs);
          break;
        case ".csv":
          WriteLogToTXT(channellogs);
          break;
        default:
          COMclass.Fehler.Enqueue(DateTime.Now + " Unbekannter Logfile-Typ: '" + FileType + "'!");
          break;
      }
      WritingLog = false;
    }

    // ----------------------------------------------------------------------------

    private void WriteLogToTXT(List<Seriesclass> channellogs)
    {
      // onesuccess turns false when the series differ in length, because the extra points of
      // longer series wait for a later call.
      bool onesuccess = true;
      int i;

      int minpoints;
      // minpoints is the shortest series length, e.g. counts 10, 8, 10 give 8, so only samples 0
      // to 7 are written now.
      minpoints = channellogs[0].Points.Count;
      foreach (Seriesclass series in channellogs)
      {
        if (series.Points.Count < minpoints)
        {
          minpoints = series.Points.Count;
          onesuccess = false;
        }
      }

      String line = "", valuedatum; string exceltrenner;
      DateTime datum;

      // Lock on the job's channel lock while the point lists are read, so points are not added
      // mid-row by whoever holds the same lock.
      lock (logjob.LockChannels)
      {
        if (!allowedfiletypes.TryGetValue(filetype, out exceltrenner))
        {
          exceltrenner = "\t";
        }

        // Resumes at LinesWritten, so samples written by earlier calls are not repeated.
        for (i = LinesWritten; i < minpoints; i++)
        {
          line = "";
          foreach (Seriesclass series in channellogs)
          {
            // XValue holds an OLE Automation date, converted back to DateTime for text.
            datum = DateTime.FromOADate(series.Points[i].XValue);

            if (mSaveMilliSeconds)
            {
              // Milliseconds are appended after a comma without padding, e.g. 5 ms gives ",5" and
              // 250 ms gives ",250"; the date part follows the current culture.
              valuedatum = datum.ToString() + "," + datum.Millisecond.ToString();
            }
            else
            {
              valuedatum = datum.ToString();
            }
            // Each series adds its time and its value with one decimal, each followed by the
            // separator, matching the header columns.
            line += valuedatum + exceltrenner + series.Points[i].YValues[0].ToString("0.0") + exceltrenner;
          }
          try
          {
            // Flushing after each line keeps at most one row unwritten if the program stops.
            outputfile.WriteLine(line);
            outputfile.Flush();
          }
          catch (ObjectDisposedException)
          {
            COMclass.Fehler.Enqueue(DateTime.Now + " Logfile wurde geschlossen!" + Environment.NewLine);
            // LinesWritten = i, so the row that failed is written again by the next call.
            LinesWritten = i;
            return;
          }
          catch (IOException)
          {
            // On an I/O error the lines before row i are kept as written and AllDataSaved turns
            // false.
            COMclass.Fehler.Enqueue(DateTime.Now + " Logfile E/A-Fehler!" + Environment.NewLine + "Logfile geschrieben, LineCount:" + (i - 1).ToString());
            LinesWritten = i;
            AllDataSaved = false;
            return;
          }
        }
        // After the loop i equals minpoints, or the old LinesWritten when there was nothing new,
        // e.g. 8 after the example above.
        COMclass.Fehler.Enqueue(DateTime.Now + " Logfile geschrieben, LineCount:" + i.ToString());
        LinesWritten = i;
        AllDataSaved = onesuccess;
      }
    }

    // ----------------------------------------------------------------------------

    private void WriteLogToXLS(List<Seriesclass> channellogs)
    {
      string filepathname = Path.Combine(FilePath, FileName + filetype);

      try
      {
        // The workbook is reopened from disk on every write; any failure queues a message, sets
        // AllDataSaved false and keeps LinesWritten, so the same rows are tried next time.
        exceloutputfile = new OA.ExcelPackage(new FileInfo(filepathname));
      }
      catch (Exception e)
      {
        COMclass.Fehler.Enqueue(DateTime.Now + " Konnte Excel-File '" + filepathname + "' nicht öffnen!" + Environment.NewLine + "Bitte stellen Sie sicher, das es nicht von einem anderen Programm verwwendet wird" + Environment.NewLine + "und schließen sie dieses gegebenenfalls!" + Environment.NewLine + e.Message);
        AllDataSaved = false;
        return;
      }

      // The sheet is found by the name set in CreateLogExcel. If it is missing, the file is
      // created again, whatever other sheets it holds, and LinesWritten restarts at 0.
      OA.ExcelWorksheet excelsheet = exceloutputfile.Workbook.Worksheets[excelsheetname];
      if (excelsheet == null)
      {
        LinesWritten = 0;
        IsCreated = false;
        COMclass.Fehler.Enqueue(DateTime.Now + " Konnte das Arbeitsblatt '" + excelsheetname + "' in Excel-File '" + filepathname + "' nicht finden! Erzeuge es neu.");
        // With IsCreated false, CreateFile builds a fresh sheet and header before the data is
        // written.
        if (!CreateFile(channellogs))
        {
          COMclass.Fehler.Enqueue(DateTime.Now + " Konnte das Arbeitsblatt '" + excelsheetname + "' nicht anlegen!");
          AllDataSaved = false;
          return;
        }
        // CreateFile saved and closed its own package; the new sheet is read from the file.
        exceloutputfile = new OA.ExcelPackage(new FileInfo(filepathname));
        excelsheet = exceloutputfile.Workbook.Worksheets[excelsheetname];
      }
      // Same switch as in CreateLogExcel, so the writer matches the header layout.
      if (IndividualTimeColumns)
      {
        WriteLogToXLSIndividual(excelsheet, channellogs);
      }
      else
      {
        WriteLogToXLSCommon(excelsheet, channellogs);
      }
    }

    // ----------------------------------------------------------------------------

    private void WriteLogToXLSIndividual(OA.ExcelWorksheet excelsheet, List<Seriesclass> channellogs)
    {
      bool onesuccess = true;
      int i = 0;
      int wroteSamples;
     
      wroteSamples = LinesWritten;
      int minpoints;
      // If any series has fewer points than the first one, the package is released and nothing is
      // written; LinesWritten and AllDataSaved stay as they were.
      minpoints = channellogs[0].Points.Count;
      foreach (Seriesclass series in channellogs)
      {
        if (series.Points.Count < minpoints)
        {
          minpoints = series.Points.Count;
          onesuccess = false;
          exceloutputfile.Dispose();
          return;
        }
      }

      int col;
      // Dequeue on an empty queue throws InvalidOperationException, which ends the loop once all
      // queued renames are handled.
      if (ChangeNameInFile.Count > 0)
      {
        bool test = true;
        int channelCount = channellogs.Count;
        while (test)
        {
          try
          {
            KeyValuePair<Channelclass, string> pair = ChangeNameInFile.Dequeue();
            test = true;
            // Names sit in row Firstrow - 2 = 4, in odd columns: with 3 channels col runs 1, 3, 5,
            // and a missing name leaves col at 7, which fails the check below.
            int row = Firstrow - 2;
            for (col = 1; col < channelCount * 2; col += 2)
            {
              if (excelsheet.Cells[row, col].Value.ToString() == pair.Value)
              {
                break;
              }
            }
            if (col < channelCount * 2)
            {
              excelsheet.Cells[row, col].Value = pair.Key.Name;
            }
            else
            {
              COMclass.Fehler.Enqueue(DateTime.Now + " Namensänderung des Kanals im Excelfile: OldName '" + pair.Value + "' des Kanals '" + pair.Key.Name + "' nicht gefunden!");
            }
          }
          catch (System.InvalidOperationException)
          {
            test = false;
          }
        }
      }

      // Renames are applied before this search, so series are found under their current names.
      lock (logjob.LockChannels)
      {
        foreach (Seriesclass series in channellogs)
        {
          // Finds the series' time column by matching its name in the name row Headerrows - 1.
          for (col = 1; col < channellogs.Count * 2; col += 2)
          {
            if (excelsheet.Cells[Headerrows - 1, col].Value.ToString() == series.Name)
            {
              break;
            }
          }

          // Sample i goes to sheet row i + Firstrow, e.g. with LinesWritten 3 and Firstrow 6 the
          // first new sample lands on row 9.
          for (i = wroteSamples; i < minpoints; i++)
          {
            excelsheet.Cells[i + Firstrow, col].Value = DateTime.FromOADate(series.Points[i].XValue);
            excelsheet.Cells[i + Firstrow, col + 1].Value = series.Points[i].YValues[0];
          }
        }
      }

      try
      {
        // After the loops i is minpoints, or the old LinesWritten when nothing was new.
        exceloutputfile.Save();
        COMclass.Fehler.Enqueue(DateTime.Now + " Logfile geschrieben, LineCount:" + i.ToString());
      }
      catch(Exception e)
      {
        COMclass.Fehler.Enqueue(DateTime.Now + " WriteLogToXLSIndividual: Logfile konnte nicht geschrieben werden! " + e.Message);
        onesuccess = false;
        // A failed save keeps the old LinesWritten, so the same rows are written again on the next
        // call.
        i = LinesWritten;
      }
      // Disposed on success or failure; the next write opens the file again.
      exceloutputfile.Dispose();

      LinesWritten = i;
      AllDataSaved = onesuccess;
    }

    // ----------------------------------------------------------------------------

    private void WriteLogToXLSCommon(OA.ExcelWorksheet excelsheet, List<Seriesclass> channellogs)
    {
      bool onesuccess = true;
      int i = 0;
      int wroteSamples;

      wroteSamples = LinesWritten;
      int minpoints;
      // If any series has fewer points than the first one, nothing is written and the counters
      // stay unchanged for the next call.
      minpoints = channellogs[0].Points.Count;
      foreach (Seriesclass series in channellogs)
      {
        if (series.Points.Count < minpoints)
        {
          minpoints = series.Points.Count;
          onesuccess = false;
          exceloutputfile.Dispose();
          return;
        }
      }

      int col;
      if (ChangeNameInFile.Count > 0)
      {
        bool test = true;
        int lastNameColumn = channellogs.Count + 1;
        while (test)
        {
          try
          {
            KeyValuePair<Channelclass, string> pair = ChangeNameInFile.Dequeue();
            test = true;
            // In the common layout, column 1 is time and channel names sit in columns 2 to
            // Count+1, so col runs up to lastNameColumn.
            for (col = 2; col < lastNameColumn + 1; col++)
            {
              // Names are read from row Headerrows - 1, the same row the header builder filled.
              if (excelsheet.Cells[Headerrows - 1, col].Value.ToString() == pair.Value)
              {
                break;
              }
            }
            if (col < lastNameColumn + 1)
            {
              excelsheet.Cells[Headerrows - 1, col].Value = pair.Key.Name;
            }
            else
            {
              COMclass.Fehler.Enqueue(DateTime.Now + " Namensänderung des Kanals im Excelfile: OldName '" + pair.Value + "' des Kanals '" + pair.Key.Name + "' nicht gefunden!");
            }
          }
          catch (System.InvalidOperationException)
          {
            test = false;
          }
        }
      }

      lock (logjob.LockChannels)
      {
        // The shared time column gets the mean of all series' timestamps for that sample.
        double ExcelDateTimeTimestamp = 0;
        DateTime datum;

        COMclass.Fehler.Enqueue(DateTime.Now + " Schreibe Exceldatei Points=" + minpoints.ToString("{0}") + " Written=" + wroteSamples.ToString("{1}"));
        for (i = wroteSamples; i < minpoints; i++)
        {

          // das Matrixformat wird geschrieben
          foreach (Seriesclass series in channellogs)
          {
            int column;
            // Only series recorded in ExcelColumns by CreateFile get a cell.
            if (ExcelColumns.TryGetValue(series, out column))
            {
              excelsheet.Cells[i + Firstrow, column].Value = series.Points[i].YValues[0];
              // Each mapped series adds its share, e.g. two series at OADate 45000.0 and
              // 45000.00002 give 45000.00001.
              ExcelDateTimeTimestamp += series.Points[i].XValue / channellogs.Count;
            }
          }
          datum = DateTime.FromOADate(ExcelDateTimeTimestamp);
          excelsheet.Cells[i + Firstrow, 1].Value = datum;
          // Reset so the next row's mean starts from zero.
          ExcelDateTimeTimestamp = 0;
        }
      }

      // Without new rows the file is not saved and i stays at the old LinesWritten.
      if (wroteSamples < minpoints)
      {
        try
        {
          exceloutputfile.Save();
          COMclass.Fehler.Enqueue(DateTime.Now + " Logfile geschrieben, LineCount:" + i.ToString());
        }
        catch (Exception e)
        {
          COMclass.Fehler.Enqueue(DateTime.Now + " WriteLogToXLSCommon: Logfile konnte nicht geschrieben werden! " + e.Message);
          onesuccess = false;
          // A failed save keeps the old LinesWritten, so the rows are tried again later.
          i = LinesWritten;
        }
      }
      exceloutputfile.Dispose();

      LinesWritten = i;
      AllDataSaved = onesuccess;
    }

    // ----------------------------------------------------------------------------
    
    public bool DumpLogToXLS(String FileNamePath, List<Seriesclass> channellogs)
    {
      string path = FileNamePath;

      try
      {
        // Opens the given file, or starts a new one if it does not exist yet, independent of
        // FilePath and FileName.
        exceloutputfile = new OA.ExcelPackage(new FileInfo(path));
      }
      catch (System.ArgumentException)
      {
        COMclass.Fehler.Enqueue(DateTime.Now + " ArgumentException: Konnte Excel-File '" + path + "' nicht erzeugen!");
        return false;
      }
      catch (System.IO.IOException)
      {
        COMclass.Fehler.Enqueue(DateTime.Now + " ArgumentException: Konnte Excel-File '" + path + "' nicht erzeugen!");
        return false;
      }
      exceloutputfile.Workbook.Properties.Comments = "Dalvino AG AlreTia using EPP plus";
      var timeprecise = new DateTimePrecise(10);

      // add a new worksheet to the empty workbook
      int i = exceloutputfile.Workbook.Worksheets.Count(); i++;
      // Same naming scheme as CreateLogExcel: date, then sheet count + 1, then job name.
      string newname = timeprecise.Now.Year + "-" + timeprecise.Now.Month + "-" + timeprecise.Now.Day + " " + i + " " + logjob.Name;

      // Duplicate names raise InvalidOperationException; the counter is raised until Add succeeds.
      bool test = false;
      do
      {
        try
        {
          exceloutputfile.Workbook.Worksheets.Add(newname);
          test = true;
        }
        catch (InvalidOperationException)
        {
          i++;
          newname = timeprecise.Now.Year + "-" + timeprecise.Now.Month + "-" + timeprecise.Now.Day + " " + i + " " + logjob.Name;
        }
      }
      while (!test);

      OA.ExcelWorksheet excelsheet = exceloutputfile.Workbook.Worksheets.Last();
      if (excelsheet == null)
      {
        return false;
      }

      excelsheet.Name = newname;

      // With CheckList false the header does not touch ExcelColumns; the common branch below reads
      // the mapping recorded by CreateFile.
      if (IndividualTimeColumns)
      {
        Headerrows = CreateExcelHeaderIndividual(excelsheet, channellogs, false);
      }
      else
      {
        Headerrows = CreateExcelHeaderCommon(excelsheet, channellogs, false);
      }
      // Headerrows and Firstrow are shared fields, so the incremental writers see these values
      // afterwards; both layouts give 5 and 6.
      Firstrow = Headerrows + 1;

      COMclass.Fehler.Enqueue(DateTime.Now + " Logfile erfolgreich erstellt:" + Environment.NewLine + path);

      if (IndividualTimeColumns)
      {
        lock (logjob.LockChannels)
        {
          // Each series is written in full from sample 0, even when lengths differ, because each
          // has its own time column.
          foreach (Seriesclass series in channellogs)
          {
            int col;
            for (col = 1; col < channellogs.Count * 2; col += 2)
            {
              if (excelsheet.Cells[Headerrows - 1, col].Value.ToString() == series.Name)
              {
                break;
              }
            }

            for (int i2 = 0; i2 < series.Points.Count; i2++)
            {
              excelsheet.Cells[i2 + Firstrow, col].Value = DateTime.FromOADate(series.Points[i2].XValue);
              excelsheet.Cells[i2 + Firstrow, col + 1].Value = series.Points[i2].YValues[0];
            }
          }
        }
      }
      else
      {
        lock (logjob.LockChannels)
        {
          double ExcelDateTimeTimestamp = 0;

          // The common layout can only fill rows every series has, so it stops at the shortest
          // count.
          int minCount = int.MaxValue;
          foreach (Seriesclass series in channellogs)
          {
            if (minCount > series.Points.Count)
            {
              minCount = series.Points.Count;
            }
          }
          for (int row = 0; row < minCount; row++)
          {

            // das Matrixformat wird geschrieben
            foreach (Seriesclass series in channellogs)
            {
              int col;
              if (ExcelColumns.TryGetValue(series, out col))
              {
                excelsheet.Cells[row + Firstrow, col].Value = series.Points[row].YValues[0];
                // As in WriteLogToXLSCommon, the row time is the mean of the series timestamps.
                ExcelDateTimeTimestamp += series.Points[row].XValue / channellogs.Count;
              }
            }
            excelsheet.Cells[row + Firstrow, 1].Value = DateTime.FromOADate(ExcelDateTimeTimestamp);
            ExcelDateTimeTimestamp = 0;
          }
        }
      }
      try
      {
        // An IOException on save is only queued as a message; the method still returns true.
        exceloutputfile.Save();
      }
      catch (System.IO.IOException e)
      {
        COMclass.Fehler.Enqueue(DateTime.Now + " DumpLogToXLS: Logfile konnte nicht geschrieben werden! " + e.Message + Environment.NewLine);
      }
      // The package is released in every case after the save attempt.
      exceloutputfile.Dispose();
      return true;
    }
  }
}
