namespace AlreTia
{
    partial class MainFrm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrm));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.geräteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.profilLadenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.profilSpeichernToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.neuSuchenTSMItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TSMItemBearbeiten = new System.Windows.Forms.ToolStripMenuItem();
            this.moduleinstellungenTSMItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionenTSMItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diagramsTSMItem = new System.Windows.Forms.ToolStripMenuItem();
            this.neuesDiagrammToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logJobsTSMItem = new System.Windows.Forms.ToolStripMenuItem();
            this.neuErstellenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hiddenModulesTSMItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hilfeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.webToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtBoxDebug = new System.Windows.Forms.TextBox();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.InitTimer = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtBoxCOMRead = new System.Windows.Forms.TextBox();
            this.timerCOMRead = new System.Windows.Forms.Timer(this.components);
            this.timerUpdate = new System.Windows.Forms.Timer(this.components);
            this.saveProfileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openProfileDialog = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.geräteToolStripMenuItem,
            this.TSMItemBearbeiten,
            this.diagramsTSMItem,
            this.logJobsTSMItem,
            this.hiddenModulesTSMItem,
            this.hilfeToolStripMenuItem});
            this.menuStrip.Name = "menuStrip";
            this.toolTip1.SetToolTip(this.menuStrip, resources.GetString("menuStrip.ToolTip"));
            // 
            // geräteToolStripMenuItem
            // 
            resources.ApplyResources(this.geräteToolStripMenuItem, "geräteToolStripMenuItem");
            this.geräteToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.profilLadenToolStripMenuItem,
            this.profilSpeichernToolStripMenuItem,
            this.neuSuchenTSMItem});
            this.geräteToolStripMenuItem.Name = "geräteToolStripMenuItem";
            // 
            // profilLadenToolStripMenuItem
            // 
            resources.ApplyResources(this.profilLadenToolStripMenuItem, "profilLadenToolStripMenuItem");
            this.profilLadenToolStripMenuItem.Name = "profilLadenToolStripMenuItem";
            this.profilLadenToolStripMenuItem.Click += new System.EventHandler(this.profilLadenToolStripMenuItem_Click);
            // 
            // profilSpeichernToolStripMenuItem
            // 
            resources.ApplyResources(this.profilSpeichernToolStripMenuItem, "profilSpeichernToolStripMenuItem");
            this.profilSpeichernToolStripMenuItem.Name = "profilSpeichernToolStripMenuItem";
            this.profilSpeichernToolStripMenuItem.Click += new System.EventHandler(this.profilSpeichernToolStripMenuItem_Click);
            // 
            // neuSuchenTSMItem
            // 
            resources.ApplyResources(this.neuSuchenTSMItem, "neuSuchenTSMItem");
            this.neuSuchenTSMItem.Name = "neuSuchenTSMItem";
            this.neuSuchenTSMItem.Click += new System.EventHandler(this.neuSuchenTSMItem_Click);
            // 
            // TSMItemBearbeiten
            // 
            resources.ApplyResources(this.TSMItemBearbeiten, "TSMItemBearbeiten");
            this.TSMItemBearbeiten.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.moduleinstellungenTSMItem,
            this.optionenTSMItem,
            this.debugToolStripMenuItem});
            this.TSMItemBearbeiten.Name = "TSMItemBearbeiten";
            // 
            // moduleinstellungenTSMItem
            // 
            resources.ApplyResources(this.moduleinstellungenTSMItem, "moduleinstellungenTSMItem");
            this.moduleinstellungenTSMItem.Name = "moduleinstellungenTSMItem";
            this.moduleinstellungenTSMItem.Click += new System.EventHandler(this.ModulePropertiesFormOpen);
            // 
            // optionenTSMItem
            // 
            resources.ApplyResources(this.optionenTSMItem, "optionenTSMItem");
            this.optionenTSMItem.Name = "optionenTSMItem";
            this.optionenTSMItem.Click += new System.EventHandler(this.optionenTSMItem_Click);
            // 
            // debugToolStripMenuItem
            // 
            resources.ApplyResources(this.debugToolStripMenuItem, "debugToolStripMenuItem");
            this.debugToolStripMenuItem.CheckOnClick = true;
            this.debugToolStripMenuItem.Name = "debugToolStripMenuItem";
            this.debugToolStripMenuItem.Click += new System.EventHandler(this.debugToolStripMenuItem_Click);
            // 
            // diagramsTSMItem
            // 
            resources.ApplyResources(this.diagramsTSMItem, "diagramsTSMItem");
            this.diagramsTSMItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.neuesDiagrammToolStripMenuItem});
            this.diagramsTSMItem.Name = "diagramsTSMItem";
            // 
            // neuesDiagrammToolStripMenuItem
            // 
            resources.ApplyResources(this.neuesDiagrammToolStripMenuItem, "neuesDiagrammToolStripMenuItem");
            this.neuesDiagrammToolStripMenuItem.Name = "neuesDiagrammToolStripMenuItem";
            this.neuesDiagrammToolStripMenuItem.Click += new System.EventHandler(this.newDiagram_Click);
            // 
            // logJobsTSMItem
            // 
            resources.ApplyResources(this.logJobsTSMItem, "logJobsTSMItem");
            this.logJobsTSMItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.neuErstellenToolStripMenuItem});
            this.logJobsTSMItem.Name = "logJobsTSMItem";
            this.logJobsTSMItem.Click += new System.EventHandler(this.logJobsTSMItem_Click);
            // 
            // neuErstellenToolStripMenuItem
            // 
            resources.ApplyResources(this.neuErstellenToolStripMenuItem, "neuErstellenToolStripMenuItem");
            this.neuErstellenToolStripMenuItem.Name = "neuErstellenToolStripMenuItem";
            this.neuErstellenToolStripMenuItem.Click += new System.EventHandler(this.newLogJob_Click);
            // 
            // hiddenModulesTSMItem
            // 
            resources.ApplyResources(this.hiddenModulesTSMItem, "hiddenModulesTSMItem");
            this.hiddenModulesTSMItem.Name = "hiddenModulesTSMItem";
            // 
            // hilfeToolStripMenuItem
            // 
            resources.ApplyResources(this.hilfeToolStripMenuItem, "hilfeToolStripMenuItem");
            this.hilfeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.infoToolStripMenuItem,
            this.webToolStripMenuItem});
            this.hilfeToolStripMenuItem.Name = "hilfeToolStripMenuItem";
            // 
            // infoToolStripMenuItem
            // 
            resources.ApplyResources(this.infoToolStripMenuItem, "infoToolStripMenuItem");
            this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
            this.infoToolStripMenuItem.Click += new System.EventHandler(this.infoToolStripMenuItem_Click);
            // 
            // webToolStripMenuItem
            // 
            resources.ApplyResources(this.webToolStripMenuItem, "webToolStripMenuItem");
            this.webToolStripMenuItem.Name = "webToolStripMenuItem";
            // 
            // txtBoxDebug
            // 
            resources.ApplyResources(this.txtBoxDebug, "txtBoxDebug");
            this.txtBoxDebug.Name = "txtBoxDebug";
            this.toolTip1.SetToolTip(this.txtBoxDebug, resources.GetString("txtBoxDebug.ToolTip"));
            // 
            // statusStrip
            // 
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            this.toolTip1.SetToolTip(this.statusStrip, resources.GetString("statusStrip.ToolTip"));
            // 
            // InitTimer
            // 
            this.InitTimer.Tick += new System.EventHandler(this.InitTimer_Tick);
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ToolTipTitle = "Einstellungen";
            // 
            // txtBoxCOMRead
            // 
            resources.ApplyResources(this.txtBoxCOMRead, "txtBoxCOMRead");
            this.txtBoxCOMRead.Name = "txtBoxCOMRead";
            this.toolTip1.SetToolTip(this.txtBoxCOMRead, resources.GetString("txtBoxCOMRead.ToolTip"));
            // 
            // timerCOMRead
            // 
            this.timerCOMRead.Tick += new System.EventHandler(this.timerCOMRead_Tick);
            // 
            // timerUpdate
            // 
            this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
            // 
            // saveProfileDialog
            // 
            resources.ApplyResources(this.saveProfileDialog, "saveProfileDialog");
            this.saveProfileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveProfileDialog_FileOK);
            // 
            // openProfileDialog
            // 
            this.openProfileDialog.FileName = "openProfileDialog";
            resources.ApplyResources(this.openProfileDialog, "openProfileDialog");
            this.openProfileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.openProfileDialog_FileOk);
            // 
            // MainFrm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtBoxCOMRead);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.txtBoxDebug);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainFrm";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FMain_FormClosing);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem geräteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TSMItemBearbeiten;
        private System.Windows.Forms.ToolStripMenuItem hilfeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem infoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem webToolStripMenuItem;
        private System.Windows.Forms.TextBox txtBoxDebug;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.Timer InitTimer;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox txtBoxCOMRead;
        private System.Windows.Forms.Timer timerCOMRead;
        private System.Windows.Forms.ToolStripMenuItem neuSuchenTSMItem;
        private System.Windows.Forms.Timer timerUpdate;
        private System.Windows.Forms.ToolStripMenuItem moduleinstellungenTSMItem;
        private System.Windows.Forms.ToolStripMenuItem optionenTSMItem;
        private System.Windows.Forms.ToolStripMenuItem diagramsTSMItem;
        private System.Windows.Forms.ToolStripMenuItem logJobsTSMItem;
        private System.Windows.Forms.ToolStripMenuItem neuErstellenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem neuesDiagrammToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem debugToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem profilSpeichernToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveProfileDialog;
        private System.Windows.Forms.OpenFileDialog openProfileDialog;
        private System.Windows.Forms.ToolStripMenuItem profilLadenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hiddenModulesTSMItem;
    }
}
