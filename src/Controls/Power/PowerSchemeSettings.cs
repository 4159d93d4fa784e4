/*
 * Shows the settings of one Windows power scheme in a grouped, read-only grid and lets the user
 * switch schemes, edit a single setting in a modal form, back up a scheme through a command run by
 * the system management service, and export the grid to several document formats. The constructor
 * builds the designer controls, creates the services, reads the show-visible-plans-only
 * preference, and then fills the combo box and grid from the active scheme. The Load handler then
 * re-syncs with the system and enables or disables the export buttons by license. _selectedScheme
 * is the state shared by editing, exporting, backup and refresh, and the combo box's
 * SelectedIndexChanged handler keeps it in step with the selection. After an edit only the edited
 * row is re-read, while RefreshControlsOnCtrlSwitch updates the AC/DC values of every bound row in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melnezo.Quickcpu.Infrastructure;
using Melnezo.Quickcpu.Infrastructure.Logging;
using Melnezo.Quickcpu.Infrastructure.Service;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Properties;
using MelneZo.QuickCPU.Service;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Processor.Management;
using Processor.Management.Power.Model;
using Processor.Management.Power.Service;
using Processor.Management.Power.Service.Message;
using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU.Controls.Power
{
    /// <summary>
    /// Provides functionality for viewing processor power plans.
    /// This is the main interface for the Advanced Power Plan Settings customization feature.
    /// </summary>
    internal class PowerSchemeSettings : XtraUserControl
    {

        /// <summary>
        /// Source of the preference that InitializeSettings reads once. It is created in
        /// InitializeServices, which the constructor runs before InitializeData, so it is never
        /// null when that read happens.
        /// </summary>
        private AppSettingsManager _appSettingManager;

        #region private members

        // Service for managing processor power settings and plans
        private ProcessorPowerManager _processorPowerManager;

        // For running CMD commands (for exporting power plans)
        private SystemManagementService _systemManagementService;

        // Logger for error and informational messages
        private ILogger _logger;

        // The currently selected power scheme
        private PowerScheme _selectedScheme;

        // User preference for showing only visible power plans
        private bool _showVisiblePowerPlansOnly;

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PowerSchemeSettings"/> class.
        /// </summary>
        public PowerSchemeSettings()
        {
            // The order matters. The controls that InitializeData fills exist only after
            // InitializeComponent, and InitializeData calls the power manager and settings
            // manager, which InitializeServices creates just before it.
            InitializeComponent();
            // Initialize all required services
            InitializeServices();
            // Load initial data for controls
            InitializeData();
            // Configure controls and event handlers
            InitializeControls();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Initializes service objects required by this control.
        /// </summary>
        private void InitializeServices()
        {
            // Create logger for error tracking
            _logger = new Logger();
            // Power management service for querying and updating power settings
            _processorPowerManager = new ProcessorPowerManager();
            // System management service for running CMD commands
            _systemManagementService = new SystemManagementService();
            // This stays ahead of InitializeData in the constructor's sequence. Moving its
            // creation later would make InitializeSettings read from a null reference.
            _appSettingManager = new AppSettingsManager();

        }

        /// <summary>
        /// Loads initial data for the user interface.
        /// </summary>
        private void InitializeData()
        {
            // The preference must be loaded first, because InitializePowerSchemeControls uses
            // _showVisiblePowerPlansOnly to decide which plan categories to request.
            InitializeSettings();
            // Fills the combo box and binds the grid for the active plan, or for the first plan
            // when the active one is not in the fetched list.
            InitializePowerSchemeControls();
        }

        /// <summary>
        /// Loads user preferences from application settings.
        /// </summary>
        private void InitializeSettings()
        {
            // Load user preference for showing only visible power plans
            _showVisiblePowerPlansOnly = _appSettingManager.ShowVisiblePowerPlansOnly;
        }

        /// <summary>
        /// Sets up control state and wires up export options.
        /// </summary>
        private void InitializeControls()
        {
            // Configure export to button with format options
            InitializeExportToButton();

        }


        /// <summary>
        /// Enables or disables export features based on license availability.
        /// </summary>
        private void InitializeToolBarLicensedContent()
        {
            // Runs from the Load handler rather than the constructor, so the license flag is read
            // once the control is being shown.
            try
            {
                // If license is not available, disable export buttons
                if (!AppLicenseService.IsLicenseAvailable)
                {
                    // All six export buttons change together. A new export button added to the
                    // toolbar must be added to both branches, or it keeps its designer-time
                    // Enabled state.
                    barBtnExportToDocx.Enabled = false;
                    barBtnExportToXlsx.Enabled = false;
                    barBtnExportToHtml.Enabled = false;
                    barBtnExportToPdf.Enabled = false;
                    barBtnExportToRtf.Enabled = false;
                    barBtnExportToCsv.Enabled = false;
                }
                else
                {
                    // If license is available, enable export buttons
                    barBtnExportToDocx.Enabled = true;
                    barBtnExportToXlsx.Enabled = true;
                    barBtnExportToHtml.Enabled = true;
                    barBtnExportToPdf.Enabled = true;
                    barBtnExportToRtf.Enabled = true;
                    barBtnExportToCsv.Enabled = true;
                }
            }
            catch (Exception error)
            {
                // A failure while reading the license flag or setting a button is logged. The
                // buttons are left in whatever state they had reached.
                _logger.Error(Strings.Get(107143997), error);
            }
        }

        /// <summary>
        /// Initializes context menu for exporting grid data to various formats.
        /// </summary>
        private void InitializeExportToButton()
        {
            try
            {
                // Create context menu with options to export grid data to different formats
                DXPopupMenu contextMenu = new DXPopupMenu();
                // Menu captions are the enum names in upper case, for example "PDF".
                // exportToMenu_Click lowercases the caption again so it parses back to the same
                // DocumentType.
                contextMenu.Items.Add(new DXMenuItem(DocumentType.pdf.ToString().ToUpper(), exportToMenu_Click));
                contextMenu.Items.Add(new DXMenuItem(DocumentType.html.ToString().ToUpper(), exportToMenu_Click));
                contextMenu.Items.Add(new DXMenuItem(DocumentType.csv.ToString().ToUpper(), exportToMenu_Click));
            }
            catch (Exception error)
            {
                // Log error if initialization fails
                _logger.Error(Strings.Get(107143416), error);
                return;
            }
        }

        /// <summary>
        /// Populates the power scheme selection combo box with all available schemes.
        /// </summary>
        private void InitializePowerSchemeComboBox()
        {
            // Default to showing only visible power plans
            PowerPlanCategoryType powerPlanCategoryType = PowerPlanCategoryType.VisiblePowerPlans;
            // PowerPlanCategoryType is combined as flags. With the preference off, Hidden and
            // Visible are OR'ed together so the manager returns every plan; with it on, only
            // visible plans are requested. The same choice is repeated in
            // InitializePowerSchemeControls and RefreshControlsOnCtrlSwitch, and all three must
            // stay in step.
            if (!_showVisiblePowerPlansOnly)
            {
                // If user wants all plans including hidden ones
                powerPlanCategoryType = PowerPlanCategoryType.HiddenPowerPlans | PowerPlanCategoryType.VisiblePowerPlans;
            }
            // Get all power plans of the specified category
            GetAllPowerSchemesResponse allPowerSchemeResponse = _processorPowerManager.GetPowerPlanCollectionByCategory(powerPlanCategoryType);
            // Get currently active power scheme ID for reference
            Guid activeScheme = _processorPowerManager.GetActivePowerSchemeId();
            // Populate the combo box with available power schemes
            if (allPowerSchemeResponse.Success && allPowerSchemeResponse.PowerSchemes != null)
            {
                // Clearing first keeps repeated refreshes from adding duplicate entries. When the
                // response fails or has no list, the combo keeps its previous items.
                comboPowerScheme.Properties.Items.Clear();
                foreach (PowerScheme powerScheme in allPowerSchemeResponse.PowerSchemes)
                {
                    // The PowerScheme objects themselves are stored, so SelectedItem later hands
                    // back a scheme that the selection handler can cast directly.
                    comboPowerScheme.Properties.Items.Add(powerScheme);
                }
            }
        }

        /// <summary>
        /// Initializes and prepares the power scheme selection control and power setting grid.
        /// </summary>
        private void InitializePowerSchemeControls()
        {
            // Default to showing only visible power plans
            PowerPlanCategoryType powerPlanCategoryType = PowerPlanCategoryType.VisiblePowerPlans;
            // Same category choice as in InitializePowerSchemeComboBox: visible plans only, or
            // visible plus hidden when the preference is off.
            if (!_showVisiblePowerPlansOnly)
            {
                // If user wants all plans including hidden ones
                powerPlanCategoryType = PowerPlanCategoryType.HiddenPowerPlans | PowerPlanCategoryType.VisiblePowerPlans;
            }
            // Get all power plans of the specified category
            GetAllPowerSchemesResponse allPowerSchemeResponse = _processorPowerManager.GetPowerPlanCollectionByCategory(powerPlanCategoryType);
            // Get currently active power scheme ID for reference
            Guid activeScheme = _processorPowerManager.GetActivePowerSchemeId();
            // Populate the combo box with available power schemes
            if (allPowerSchemeResponse.Success && allPowerSchemeResponse.PowerSchemes != null)
            {
                // Setting SelectedItem or SelectedIndex further down raises SelectedIndexChanged,
                // whose handler also sets _selectedScheme and reloads the grid for that same
                // scheme.
                comboPowerScheme.Properties.Items.Clear();
                foreach (PowerScheme powerScheme in allPowerSchemeResponse.PowerSchemes)
                {
                    comboPowerScheme.Properties.Items.Add(powerScheme);
                }
                // Select the active power scheme if available
                PowerScheme selectScheme = allPowerSchemeResponse.PowerSchemes.Where(p => p.SchemeGuid == activeScheme).SingleOrDefault();
                if (selectScheme != null)
                {
                    // The grid is loaded before the combo is set. The handler that runs when
                    // SelectedItem changes then binds the same scheme's settings again.
                    InitializeSubgroupSettingsForPowerScheme(selectScheme);
                    comboPowerScheme.SelectedItem = selectScheme;
                    _selectedScheme = selectScheme;
                }
                else
                {
                    // Store selected scheme
                    InitializeSubgroupSettingsForPowerScheme(allPowerSchemeResponse.PowerSchemes[0]);
                    // When the active plan is not listed, the first plan in the response becomes
                    // the selection. This path needs the response to hold at least one plan.
                    _selectedScheme = allPowerSchemeResponse.PowerSchemes[0];
                    // Selecting index 0 raises SelectedIndexChanged, which stores and loads that
                    // same first plan.
                    comboPowerScheme.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Loads power settings for the specified power scheme and populates the grid view.
        /// </summary>
        /// <param name="powerScheme">The power scheme for which settings will be loaded.</param>
        private void InitializeSubgroupSettingsForPowerScheme(PowerScheme powerScheme)
        {
            // Get all settings in the selected power scheme
            GetListOfSettingsForPowerSchemeResponse listOfSettingsForSelectedPowerSchemeResponse = _processorPowerManager.GetListOfSettingsForPowerScheme(powerScheme.SchemeGuid);
            // Process the response and show settings
            if (listOfSettingsForSelectedPowerSchemeResponse.Success)
            {
                // Clearing the find text and column filters before rebinding keeps a search typed
                // for the previous scheme from hiding rows of the new one.
                gridPowerSettingsView.FindFilterText = string.Empty;
                gridPowerSettingsView.ClearColumnsFilter();
                // The response's list is bound by reference. CompareAndUpdateGridSettings later
                // casts DataSource back to List<PowerSetting> and edits these same objects.
                gridPowerSettings.DataSource = listOfSettingsForSelectedPowerSchemeResponse.ListOfSettings;
                // The view groups by the subgroup column (GroupCount is 1), so every subgroup
                // group is expanded here to show all settings after a switch.
                gridPowerSettingsView.ExpandAllGroups();
                gridPowerSettingsView.ShowFindPanel();
            }
            else
            {
                // On failure the grid keeps showing its previous data. The scheme name, message
                // and stack trace from the response are logged, and the user sees nothing.
                _logger.Error(string.Format(Strings.Get(107143303), powerScheme.SchemeName), listOfSettingsForSelectedPowerSchemeResponse.Message, listOfSettingsForSelectedPowerSchemeResponse.StackTrace);
            }
        }

        /// <summary>
        /// Updates the current AC/DC settings in the grid from the current power scheme.
        /// </summary>
        /// <param name="powerScheme">The power scheme to get current settings from.</param>
        public void UpdateAllPowerSettingsInGridControl(PowerScheme powerScheme)
        {
            try
            {
                // Does nothing until InitializeSubgroupSettingsForPowerScheme has bound a data
                // source at least once. This method only refreshes values in existing rows and
                // never rebinds or adds rows.
                if (powerScheme != null && gridPowerSettingsView != null && (gridPowerSettingsView.DataSource != null))
                {
                    // Get current setting values from the selected power scheme
                    GetListOfSettingsForPowerSchemeResponse listOfSettingsForSelectedPowerSchemeResponse = _processorPowerManager.GetListOfSettingsForPowerScheme(powerScheme.SchemeGuid);
                    // Update the grid with current values
                    if (listOfSettingsForSelectedPowerSchemeResponse.Success && listOfSettingsForSelectedPowerSchemeResponse.ListOfSettings != null)
                    {
                        // Only the current AC and DC values are copied here. Names, descriptions
                        // and ranges of the bound rows stay as they were first loaded.
                        CompareAndUpdateGridSettings(listOfSettingsForSelectedPowerSchemeResponse.ListOfSettings);
                    }
                }
            }
            catch (Exception error)
            {
                _logger.Error(Strings.Get(107143250), error);
            }
        }

        /// <summary>
        /// Matches each bound row to fresh entries whose PowerSettingId and SubGroupId are both
        /// equal. Rows with no match keep their old values, and fresh entries with no row are
        /// ignored. All serves only as a loop: its predicate always returns true, so every match is
        /// visited, and with duplicate matches the last one's values win.
        /// </summary>
        private void CompareAndUpdateGridSettings(List<PowerSetting> settings)
        {
            try
            {
                // BeginUpdate and EndUpdate bracket the changes so the view repaints once. The
                // finally block ensures the view is not left locked if the cast or the loop
                // throws.
                gridPowerSettingsView.BeginUpdate();
                ((List<PowerSetting>)gridPowerSettingsView.DataSource).ForEach(gs => settings
                .Where(s => s.PowerSettingId == gs.PowerSettingId && s.SubGroupId == gs.SubGroupId)
                .All(sv =>
                {
                    // Values are assigned only when they differ, so unchanged settings are not
                    // written back to their row objects.
                    if (gs.CurrentValueAc != sv.CurrentValueAc)
                        gs.CurrentValueAc = sv.CurrentValueAc;
                    if (gs.CurrentValueDc != sv.CurrentValueDc)
                        gs.CurrentValueDc = sv.CurrentValueDc;
                    return true;
                }));
            }
            finally
            {
                // Runs whether or not the update succeeded. Any exception still reaches
                // UpdateAllPowerSettingsInGridControl, which logs it.
                gridPowerSettingsView.EndUpdate();
            }
        }

        /// <summary>
        /// Shows a print preview of the grid data with header and footer information.
        /// </summary>
        private void PrintReportPreview()
        {
            // OptionsPrint belongs to the same view object that the exports use. Without a named
            // scheme, the header left by an earlier print or export stays in place.
            if (_selectedScheme != null && _selectedScheme.SchemeName != null)
            {
                gridPowerSettingsView.OptionsPrint.RtfPageHeader = string.Format(Strings.Get(107143189), _selectedScheme.SchemeName);
            }
            // The footer is rebuilt with today's long date on every preview, so it always shows
            // the date of printing.
            gridPowerSettingsView.OptionsPrint.RtfPageFooter = string.Format(Strings.Get(107143672), DateTime.Now.ToLongDateString());
            gridPowerSettingsView.ShowPrintPreview();
        }

        /// <summary>
        /// Shows a save dialog and exports the grid data to PDF format.
        /// </summary>
        private void GenerateSchemePdfReport()
        {
            // The suggested name comes from the scheme name when one exists. Otherwise a fixed
            // default name is used.
            string printFileName = string.Empty;
            // Set default filename based on selected power scheme
            if (_selectedScheme != null && _selectedScheme.SchemeName != null)
            {
                printFileName = string.Format(Strings.Get(107143599), _selectedScheme.SchemeName);
            }
            else
            {
                printFileName = Strings.Get(107143610);
            }
            using (XtraSaveFileDialog dlgSave = new XtraSaveFileDialog())
            {
                dlgSave.Title = Strings.Get(107145408);
                // If the suggested name has no folder part, GetDirectoryName returns an empty
                // string and the dialog picks its own starting folder.
                dlgSave.InitialDirectory = System.IO.Path.GetDirectoryName(printFileName);
                dlgSave.FileName = printFileName;
                dlgSave.Filter = Strings.Get(107143553);
                dlgSave.OverwritePrompt = true;
                dlgSave.StartPosition = FormStartPosition.CenterParent;
                // Show the save file dialog and export if user confirms
                if (dlgSave.ShowDialog() != DialogResult.OK)
                {
                    // Cancelling returns before any print option is changed or any file is
                    // written.
                    return;
                }
                // The path the user chose, which may differ from the suggestion, is what gets
                // written.
                printFileName = dlgSave.FileName;
                // Export the grid to PDF when user confirms
                if (gridPowerSettings.MainView is GridView grid)
                {
                    // Set header and footer for the exported file
                    if (_selectedScheme != null && _selectedScheme.SchemeName != null)
                    {
                        grid.OptionsPrint.RtfPageHeader = string.Format(Strings.Get(107143189), _selectedScheme.SchemeName);
                    }
                    grid.OptionsPrint.RtfPageFooter = string.Format(Strings.Get(107143672), DateTime.Now.ToLongDateString());
                    grid.OptionsPrint.ExpandAllDetails = true;
                    // Header and footer were set on the main view just above, so they appear in
                    // this PDF and remain set for later prints.
                    grid.ExportToPdf(printFileName);
                }
            }
        }

        /// <summary>
        /// Exports the grid data to a file in the specified document format.
        /// </summary>
        /// <param name="document">The document format to export to (PDF, CSV, etc.).</param>
        private void GenerateSchemeReportForDocument(DocumentType document)
        {
            // Shared export path for the toolbar export buttons and for menu captions parsed in
            // ProcessExportToButtonMenuItemClicked. Two switch helpers supply the extension and
            // the filter label. The user confirms a save path, and the DocumentType then picks the
            // matching ExportTo call. Any exception is logged together with the format name.
            try
            {
                // An enum value not handled by the switch yields an empty extension, and the
                // suggested name and filter are then built with it.
                string printFileExtn = GetDocumentExtensions(document);
                string printFileName = GetDocumentFileName(document);
                // Create default filename with current date
                string outputFileName = string.Empty;
                if (_selectedScheme != null && _selectedScheme.SchemeName != null)
                {
                    // The suggested name combines the scheme name, the current time in a fixed
                    // format and the extension. The fallback at the else branch drops the scheme
                    // name but keeps the time and extension.
                    outputFileName = string.Format(Strings.Get(107143520), _selectedScheme.SchemeName, DateTime.Now.ToString(Strings.Get(107392139)), printFileExtn);
                }
                else
                {
                    outputFileName = string.Format(Strings.Get(107143495), DateTime.Now.ToString(Strings.Get(107392139)), printFileExtn);
                }
                using (XtraSaveFileDialog dlgSave = new XtraSaveFileDialog())
                {
                    dlgSave.Title = Strings.Get(107145408);
                    dlgSave.InitialDirectory = System.IO.Path.GetDirectoryName(outputFileName);
                    dlgSave.FileName = outputFileName;
                    // The filter uses the display name once and the extension twice, so the dialog
                    // lists only files of the chosen format.
                    dlgSave.Filter = string.Format(Strings.Get(107143470), printFileName, printFileExtn, printFileExtn);
                    dlgSave.OverwritePrompt = true;
                    dlgSave.StartPosition = FormStartPosition.CenterParent;
                    // Show the save file dialog and export if user confirms
                    if (dlgSave.ShowDialog() == DialogResult.OK && LicenseGuard.IsLicenseValid())
                    {
                        // This point is reached only when the user confirmed the dialog and
                        // LicenseGuard.IsLicenseValid() returned true at that moment. Otherwise
                        // nothing is written and no message appears.
                        outputFileName = dlgSave.FileName;
                        // Export the grid to the specified format
                        if (gridPowerSettings.MainView is GridView grid)
                        {
                            // Apply appropriate header/footer and export based on document type
                            if (document == DocumentType.pdf)
                            {
                                // Only PDF and RTF receive a page header and footer. Like the
                                // preview, the header is set only when a named scheme exists, and
                                // these settings stay on the view afterwards.
                                if (_selectedScheme != null && _selectedScheme.SchemeName != null)
                                {
                                    grid.OptionsPrint.RtfPageHeader = string.Format(Strings.Get(107143189), _selectedScheme.SchemeName);
                                }
                                grid.OptionsPrint.RtfPageFooter = string.Format(Strings.Get(107143672), DateTime.Now.ToLongDateString());
                                grid.OptionsPrint.ExpandAllDetails = true;
                                grid.ExportToPdf(outputFileName);
                            }
                            else if (document == DocumentType.csv)
                            {
                                // CSV, DOCX, HTML, XLS and XLSX only set ExpandAllDetails before
                                // exporting, with no header or footer.
                                grid.OptionsPrint.ExpandAllDetails = true;
                                grid.ExportToCsv(outputFileName);
                            }
                            else if (document == DocumentType.docx)
                            {
                                grid.OptionsPrint.ExpandAllDetails = true;
                                grid.ExportToDocx(outputFileName);
                            }
                            else if (document == DocumentType.html)
                            {
                                grid.OptionsPrint.ExpandAllDetails = true;
                                grid.ExportToHtml(outputFileName);
                            }
                            else if (document == DocumentType.rtf)
                            {
                                if (_selectedScheme != null && _selectedScheme.SchemeName != null)
                                {
                                    grid.OptionsPrint.RtfPageHeader = string.Format(Strings.Get(107143189), _selectedScheme.SchemeName);
                                }
                                grid.OptionsPrint.RtfPageFooter = string.Format(Strings.Get(107143672), DateTime.Now.ToLongDateString());
                                grid.OptionsPrint.ExpandAllDetails = true;

                                grid.ExportToRtf(outputFileName);
                            }
                            else if (document == DocumentType.xls)
                            {
                                grid.OptionsPrint.ExpandAllDetails = true;

                                grid.ExportToXls(outputFileName);
                            }
                            else if (document == DocumentType.xlsx)
                            {
                                grid.OptionsPrint.ExpandAllDetails = true;
                                grid.ExportToXlsx(outputFileName);
                            }
                        }
                    }
                }
            }
            catch (Exception error)
            {
                // The exception goes to the log with the format's enum name. This method shows the
                // user no message.
                _logger.Error(string.Format(Strings.Get(107143481), document.ToString()), error);
            }
        }

        /// <summary>
        /// Handles menu item clicks from the export to button dropdown.
        /// </summary>
        /// <param name="item">The menu item that was clicked.</param>
        private void ProcessExportToButtonMenuItemClicked(string item)
        {
            try
            {
                // Map export menu item to appropriate document format
                if (Enum.IsDefined(typeof(DocumentType), item))
                {
                    // Enum.IsDefined with a string is case-sensitive and accepts only exact member
                    // names. "pdf" passes, while "PDF" or a numeric string such as "3" is
                    // rejected, even though TryParse alone would accept the number. That is why
                    // the click handler lowercases captions first.
                    if (Enum.TryParse(item, out DocumentType format))
                    {
                        GenerateSchemeReportForDocument(format);
                    }
                }
            }
            catch (Exception error)
            {
                _logger.Error(Strings.Get(107142888), error);
                return;
            }
        }

        /// <summary>
        /// Gets the file extension for the specified document type.
        /// </summary>
        /// <param name="document">The document type.</param>
        /// <returns>File extension string including the dot (e.g., ".pdf").</returns>
        private string GetDocumentExtensions(DocumentType document)
        {
            // Maps each format to the extension used in both the suggested file name and the
            // dialog filter. Any value without a case maps to an empty string.
            string result = string.Empty;
            switch (document)
            {
                case DocumentType.pdf:
                    result = Strings.Get(107142832);
                    break;
                case DocumentType.html:
                    result = Strings.Get(107142827);
                    break;
                case DocumentType.docx:
                    result = Strings.Get(107142841);
                    break;
                case DocumentType.xls:
                    result = Strings.Get(107142814);
                    break;
                case DocumentType.xlsx:
                    result = Strings.Get(107142805);
                    break;
                case DocumentType.csv:
                    result = Strings.Get(107142818);
                    break;
                case DocumentType.rtf:
                    result = Strings.Get(107142791);
                    break;
                default:
                    result = string.Empty;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Gets the human-readable document type name.
        /// </summary>
        /// <param name="document">The document type.</param>
        /// <returns>The display name for the file type filter.</returns>
        private string GetDocumentFileName(DocumentType document)
        {
            // Supplies the label shown for the format in the save dialog's filter. Its cases must
            // stay parallel to GetDocumentExtensions so label and extension describe the same
            // format.
            string result = string.Empty;
            switch (document)
            {
                case DocumentType.pdf:
                    result = Strings.Get(107142749);
                    break;
                case DocumentType.html:
                    result = Strings.Get(107142764);
                    break;
                case DocumentType.docx:
                    result = Strings.Get(107142734);
                    break;
                case DocumentType.xls:
                    result = Strings.Get(107142691);
                    break;
                case DocumentType.xlsx:
                    result = Strings.Get(107142706);
                    break;
                case DocumentType.csv:
                    result = Strings.Get(107142779);
                    break;
                case DocumentType.rtf:
                    result = Strings.Get(107142736);
                    break;
                default:
                    result = string.Empty;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Opens the power setting edit form for the specified setting.
        /// </summary>
        /// <param name="powerSetting">The power setting to edit.</param>
        private void ProcessEditPowerSetting(PowerSetting powerSetting)
        {
            // Open the edit form for the selected setting
            using (FormEditPowerSetting formEditPowerSetting = new FormEditPowerSetting(_selectedScheme, powerSetting)
            { StartPosition = FormStartPosition.CenterParent })
            {
                // Blocks until the edit form closes, and the using block disposes the form
                // afterwards. The form receives _selectedScheme and the bound row object, and no
                // change flag comes back, so callers re-read the row afterwards regardless.
                formEditPowerSetting.ShowDialog(this);
            }
        }

        /// <summary>
        /// Updates a specific power setting row in the grid with current values from power plan.
        /// </summary>
        /// <param name="powerSetting">The power setting to update.</param>
        private void UpdateGridViewSettingRow(PowerSetting powerSetting)
        {
            try
            {
                // Re-reads one setting by scheme GUID, subgroup id and setting id. The values are
                // copied into the same object the grid is bound to, so the row shows them after
                // EndUpdate. There is no catch here: a null _selectedScheme or a failed call
                // throws to the caller after EndUpdate runs, and each caller logs the error.
                gridPowerSettingsView.BeginUpdate();
                // Fetch fresh setting data from the power scheme
                GetSettingDataForPowerSchemeSubGroupResponse response =
                _processorPowerManager.GetSettingDataForPowerSchemeSubGroup(_selectedScheme.SchemeGuid, powerSetting.SubGroupId, powerSetting.PowerSettingId);
                // Update the grid with new values if successful
                if (response.Success && response.SettingData != null)
                {
                    // Name and description are refreshed along with the AC and DC values. When the
                    // response fails or has no data, the row is left unchanged.
                    powerSetting.CurrentValueAc = response.SettingData.CurrentValueAc;
                    powerSetting.CurrentValueDc = response.SettingData.CurrentValueDc;
                    powerSetting.SettingName = response.SettingData.SettingName;
                    powerSetting.SettingDescription = response.SettingData.SettingDescription;
                }
            }
            finally
            {
                gridPowerSettingsView.EndUpdate();
            }
        }

        /// <summary>
        /// Handles the Enter key press on a selected row to edit the power setting.
        /// </summary>
        private void OpenSelectedRow()
        {
            // Invoked by Ctrl+Enter from ProcessCmdKey. When no row is selected, GetSelectedRows
            // returns an empty array, indexing it throws, and the catch logs the error.
            try
            {
                // Get the selected row's power setting
                int[] selectedGridRows = gridPowerSettingsView.GetSelectedRows();
                // Only the first selected row is edited, even when several rows are selected.
                PowerSetting selectedPowerSetting = (PowerSetting)gridPowerSettingsView.GetRow(selectedGridRows[0]);
                ProcessEditPowerSetting(selectedPowerSetting);
                // Update the grid with any changes made
                UpdateGridViewSettingRow(selectedPowerSetting);
            }
            catch (Exception error)
            {
                _logger.Error(Strings.Get(107142657), error);
                return;
            }
        }

        /// <summary>
        /// Shows a file save dialog and returns the selected path.
        /// </summary>
        /// <param name="initialFileName">Default filename to use.</param>
        /// <param name="fileTypeFilter">File type filter for the dialog.</param>
        /// <returns>The selected file path, or null if cancelled.</returns>
        private string GetOutputFilePathDialog(string initialFileName, string fileTypeFilter)
        {
            // Returns null when the dialog is cancelled and the chosen full path otherwise.
            // Callers must check for null before using the result.
            using (XtraSaveFileDialog dlgSave = new XtraSaveFileDialog())
            {
                dlgSave.Title = Strings.Get(107145408);
                dlgSave.InitialDirectory = System.IO.Path.GetDirectoryName(initialFileName);
                dlgSave.FileName = initialFileName;
                dlgSave.Filter = fileTypeFilter;
                dlgSave.OverwritePrompt = true;
                dlgSave.StartPosition = FormStartPosition.CenterParent;
                // Show the save dialog and return the selected path if user confirms
                if (dlgSave.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                // The user's choice replaces the suggestion, and it is returned after the dialog
                // is disposed.
                initialFileName = dlgSave.FileName;
            }
            return initialFileName;
        }



        /// <summary>
        /// Displays an information message box to the user.
        /// </summary>
        /// <param name="message">The message to display.</param>
        private void ShowInformationMessage(string message)
        {
            using (FormShowMessage formShowMessage = new FormShowMessage(message, null, false)
            { StartPosition = FormStartPosition.CenterParent })
            {
                formShowMessage.ShowDialog(this);
            }
        }

        /// <summary>
        /// Exports the specified power scheme to a .pow file.
        /// </summary>
        /// <param name="powerScheme">The power scheme to export.</param>
        private void ExportPowerScheme(PowerScheme powerScheme)
        {
            // Does nothing for a null scheme. Otherwise it suggests a file name built from the
            // scheme name, or a default name when that is null or empty, together with a date. It
            // then asks for a path and runs a command built from that path and the scheme GUID
            // through the system management service. The user is told the path on success and on
            // failure.
            try
            {
                if (powerScheme != null)
                {
                    string fileName = Strings.Get(107146402);
                    string filter = Strings.Get(107146894);
                    // Both a null and an empty scheme name fall back to the default base name.
                    if (powerScheme.SchemeName != null && powerScheme.SchemeName != string.Empty)
                    {
                        fileName = powerScheme.SchemeName;
                    }
                    string lInitialFileName = string.Format(Strings.Get(107146417), fileName, DateTime.Now.ToString(Strings.Get(107392139)));
                    lInitialFileName = GetOutputFilePathDialog(lInitialFileName, filter);
                    // Export the power scheme to the selected file
                    if (lInitialFileName != null)
                    {
                        // Create command to export power scheme to .pow file
                        string arguVal = string.Format(Strings.Get(107392266), lInitialFileName, powerScheme.SchemeGuid.ToString());
                        // The success flag comes from the service's response. A failure is logged
                        // with the response's message and stack trace before the user is informed.
                        MelneZo.CommonTypes.Response checkExportResponse = _systemManagementService.RunCmdCommand(arguVal, string.Empty);
                        if (checkExportResponse.Success)
                        {
                            // Show success message with file path
                            ShowInformationMessage(string.Format(Strings.Get(107146392), lInitialFileName));
                        }
                        else
                        {
                            _logger.Error(string.Format(Strings.Get(107143116), powerScheme.SchemeGuid.ToString()), checkExportResponse.Message, checkExportResponse.StackTrace);
                            // Show error message with file path
                            ShowInformationMessage(string.Format(Strings.Get(107146294), lInitialFileName));
                        }
                    }
                }
            }
            catch (Exception error)
            {
                // Every statement that can throw sits inside the null check, so powerScheme is
                // non-null whenever this catch runs.
                _logger.Error(string.Format(Strings.Get(107143099), powerScheme.SchemeGuid.ToString()), error);
            }
        }

        /// <summary>
        /// Handles editing the currently selected power setting.
        /// </summary>
        private void EditSelectedRow()
        {
            // Reached from the toolbar button, the grid's row context menu and
            // btnEditSetting_Click. With no row selected, indexing the empty array throws and the
            // catch logs it.
            try
            {
                // Get the selected power setting row from grid
                int[] selectedRows = gridPowerSettingsView.GetSelectedRows();
                PowerSetting selectedPowerSetting = (PowerSetting)gridPowerSettingsView.GetRow(selectedRows[0]);
                ProcessEditPowerSetting(selectedPowerSetting);
                // Refresh the row to show updated values
                UpdateGridViewSettingRow(selectedPowerSetting);
            }
            catch (Exception error)
            {
                _logger.Error(Strings.Get(107143010), error);
                return;
            }
        }

        /// <summary>
        /// Closes the power profile form if it's currently open.
        /// </summary>
        private void ClosePowerProfileForm()
        {
            try
            {
                // Find and close the power settings form if it's open
                if (System.Windows.Forms.Application.OpenForms[Strings.Get(107149812)] is XtraForm formInstance)
                {
                    formInstance.Close();
                }
            }
            catch (Exception error)
            {
                _logger.Error(Strings.Get(107145325), error);
                return;
            }
        }

        #endregion

        #region event handlers
         
        /// <summary>
        /// Runs both for user choices and when the initialisation or refresh methods set
        /// SelectedItem or SelectedIndex in code. It keeps _selectedScheme equal to the combo box's
        /// item and rebinds the grid, and it ignores a null selection.
        /// </summary>
        private void comboPowerScheme_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender != null && ((ComboBoxEdit)sender).SelectedItem != null)
            {
                PowerScheme selectedPowerScheme = (PowerScheme)((ComboBoxEdit)sender).SelectedItem;
                _selectedScheme = selectedPowerScheme;
                InitializeSubgroupSettingsForPowerScheme(selectedPowerScheme);
            }
        }


        /// <summary>
        /// Casts the event arguments to DXMouseEventArgs to get the click location, then hit-tests
        /// it. Double-clicks on headers, group rows or empty space do nothing.
        /// </summary>
        private void gridPowerSettingsView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                DXMouseEventArgs mouseEventArgs = (DXMouseEventArgs)e;
                GridHitInfo hitInfo = ((GridView)sender).CalcHitInfo(mouseEventArgs.Location);
                // Only process double-click if it was on a row
                if (hitInfo.InRow || hitInfo.InRowCell)
                {
                    int[] selectedRows = ((GridView)sender).GetSelectedRows();
                    // The row edited is the first selected row reported by the view, not the row
                    // handle from the hit test.
                    PowerSetting selectedPowerSetting = (PowerSetting)((GridView)sender).GetRow(selectedRows[0]);
                    ProcessEditPowerSetting(selectedPowerSetting);
                    // Show updated values
                    UpdateGridViewSettingRow(selectedPowerSetting);
                }
            }
            catch (Exception error)
            {
                _logger.Error(Strings.Get(107142957), error);
                return;
            }
        }

        /// <summary>
        /// Refills the combo box, then rebinds the grid for _selectedScheme as it was before the
        /// refill. It does not choose a new item in the refreshed list.
        /// </summary>
        private void RefreshControls()
        {
            InitializePowerSchemeComboBox();
            InitializeSubgroupSettingsForPowerScheme(_selectedScheme);
        }

        /// <summary>
        /// Called from the Load handler and public for the host to call. If the stored scheme still
        /// appears in a fresh fetch, the combo box is refilled, that scheme is reselected and its
        /// values are refreshed in place. Otherwise everything is reinitialised for the active
        /// plan. For example, if the selected plan was deleted elsewhere, SingleOrDefault yields
        /// null and the control falls back to the active plan.
        /// </summary>
        public void RefreshControlsOnCtrlSwitch()
        {
            try
            {
                // Default to showing only visible power plans
                PowerPlanCategoryType powerPlanCategoryType = PowerPlanCategoryType.VisiblePowerPlans;
                if (!_showVisiblePowerPlansOnly)
                {
                    // If user wants all plans including hidden ones
                    powerPlanCategoryType = PowerPlanCategoryType.HiddenPowerPlans | PowerPlanCategoryType.VisiblePowerPlans;
                }
                // Get all power plans of the specified category
                GetAllPowerSchemesResponse allPowerSchemeResponse = _processorPowerManager.GetPowerPlanCollectionByCategory(powerPlanCategoryType);
                // Populate the combo box with available power schemes
                if (allPowerSchemeResponse.Success && allPowerSchemeResponse.PowerSchemes != null)
                {
                    if (_selectedScheme != null)
                    {
                        // Matches by GUID instead of by reference, because the fresh fetch returns
                        // new objects.
                        PowerScheme selectedScheme = allPowerSchemeResponse.PowerSchemes.Where(p => p.SchemeGuid == _selectedScheme.SchemeGuid).SingleOrDefault();
                        if (selectedScheme != null)
                        {
                            InitializePowerSchemeComboBox();
                            // If this changes the selection, SelectedIndexChanged also stores the
                            // scheme and rebinds the grid. The following call then refreshes the
                            // AC/DC values of the bound rows.
                            comboPowerScheme.SelectedItem = selectedScheme;
                            UpdateAllPowerSettingsInGridControl(selectedScheme);
                        }
                        else
                        {
                            // Initialize data for form controls if the selected is not found
                            InitializePowerSchemeControls();
                        }
                    }
                    else
                    {
                        // Initialize data for form controls if the selected is not set
                        InitializePowerSchemeControls();
                    }
                }
            }
            catch (Exception error)
            {
                _logger.Error(Strings.Get(107142936), error);
                return;
            }

        }


        private void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshControls();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            ClosePowerProfileForm();
        }

        /// <summary>
        /// Ctrl+Enter opens the editor for the selected row. The key is still passed to the base
        /// class, so it is not marked as handled here.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.Enter))
            {
                OpenSelectedRow();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        private void btnBackupScheme_Click(object sender, EventArgs e)
        {
            // Backs up whatever _selectedScheme holds. A null scheme makes ExportPowerScheme do
            // nothing.
            ExportPowerScheme(_selectedScheme);
        }

        private void btnEditSetting_Click(object sender, EventArgs e)
        {
            EditSelectedRow();
        }

        private void exportToMenu_Click(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    // Captions are upper-case enum names, so lowercasing turns "PDF" into "pdf",
                    // which passes the case-sensitive check and parses to DocumentType.pdf.
                    ProcessExportToButtonMenuItemClicked(((DXMenuItem)sender).Caption.ToLower());
                }
            }
            catch (Exception error)
            {
                _logger.Error(Strings.Get(107142359), error);
                // Unlike most handlers here, this one also shows the user an error box after
                // logging.
                XtraMessageBox.Show(Strings.Get(107142286), Strings.Get(107392173), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void gridPowerSettingsView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // A new edit item is added each time a row context menu opens. Menus over headers,
            // group panels or empty space get no item.
            if (e.MenuType == GridMenuType.Row)
            {
                DXMenuItem lEditSettingMenu = new DXMenuItem(Strings.Get(107142237), OnEditPowerSettingItemClick, MelneZo.QuickCPU.Properties.Resources.Edit_16x16);
                e.Menu.Items.Add(lEditSettingMenu);
            }
        }

        void OnEditPowerSettingItemClick(object sender, EventArgs e)
        {
            EditSelectedRow();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Process.Start hands the URL to the shell, which opens it with the system's default
            // handler.
            System.Diagnostics.Process.Start(NavigationLinkService.PowerPlanManagementUrl);
        }
        private void barBtnEditSetting_ItemClick(object sender, ItemClickEventArgs e)
        {
            EditSelectedRow();
        }

        private void barBtnBackupPowerPlan_ItemClick(object sender, ItemClickEventArgs e)
        {
            ExportPowerScheme(_selectedScheme);
        }

        private void barBtnRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            RefreshControls();
        }

        private void barBtnExportToPdf_ItemClick(object sender, ItemClickEventArgs e)
        {
            GenerateSchemeReportForDocument(DocumentType.pdf);
        }

        private void barBtnExportToHtml_ItemClick(object sender, ItemClickEventArgs e)
        {
            GenerateSchemeReportForDocument(DocumentType.html);
        }

        private void barBtnExportToCsv_ItemClick(object sender, ItemClickEventArgs e)
        {
            GenerateSchemeReportForDocument(DocumentType.csv);
        }

        private void PowerSchemeSettings_Load(object sender, EventArgs e)
        {
            // First re-syncs the combo box and grid with the current system plans. The export
            // buttons are then enabled or disabled from the license state.
            RefreshControlsOnCtrlSwitch();
            InitializeToolBarLicensedContent();
        }

        private void barBtnExportToDocx_ItemClick(object sender, ItemClickEventArgs e)
        {
            GenerateSchemeReportForDocument(DocumentType.docx);

        }

        private void barBtnExportToXlsx_ItemClick(object sender, ItemClickEventArgs e)
        {
            GenerateSchemeReportForDocument(DocumentType.xlsx);
        }

        private void barBtnExportToRtf_ItemClick(object sender, ItemClickEventArgs e)
        {
            GenerateSchemeReportForDocument(DocumentType.rtf);
        }

        #endregion

        #region component designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container holds the bar manager, which InitializeComponent created
            // with it, so disposing components also releases the toolbar.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Component Designer generated code

        /// <summary>
        /// Container passed to BarManager in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        // Control Declaration
        private DevExpress.XtraGrid.GridControl gridPowerSettings;
        /// <summary>
        /// The grid's only view and its MainView. It groups and sorts by the subgroup column, is
        /// read-only, and is the object whose OptionsPrint every print and export changes.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridPowerSettingsView;
        /// <summary>
        /// Holds PowerScheme objects with text editing disabled, so only listed schemes can be
        /// chosen.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit comboPowerScheme;
        /// <summary>
        /// The one grouping column of the view. It is also the sort column, ascending, so rows
        /// appear grouped by subgroup.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gcSubgroupNameString;
        private DevExpress.XtraGrid.Columns.GridColumn gcPowerSettingId;
        private DevExpress.XtraGrid.Columns.GridColumn gcSettingName;
        private DevExpress.XtraGrid.Columns.GridColumn gcMinValue;
        private DevExpress.XtraGrid.Columns.GridColumn gcMaxValue;

        // Component Declaration
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar toolBar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraGrid.Columns.GridColumn gcCurrentValueAc;
        private DevExpress.XtraGrid.Columns.GridColumn gcCurrentValueDc;
        private DevExpress.XtraGrid.Columns.GridColumn gcSettingDescription;
        /// <summary>
        /// Bound in InitializeComponent but given no visible index there, so this column starts
        /// hidden, as does gcCurrentValueDcNum.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gcCurrentValueAcNum;
        private DevExpress.XtraGrid.Columns.GridColumn gcCurrentValueDcNum;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        /// <summary>
        /// Opens the same edit path as the row context menu item and Ctrl+Enter.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barBtnEditSetting;
        private DevExpress.XtraBars.BarButtonItem barBtnBackupPowerPlan;
        private DevExpress.XtraBars.BarStaticItem barSeparator1;
        /// <summary>
        /// One of the six export buttons whose Enabled state InitializeToolBarLicensedContent sets
        /// on load.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barBtnExportToPdf;
        private DevExpress.XtraBars.BarButtonItem barBtnExportToHtml;
        private DevExpress.XtraBars.BarButtonItem barBtnExportToCsv;
        private DevExpress.XtraBars.BarStaticItem BarSeparator2;
        private DevExpress.XtraBars.BarButtonItem barBtnRefresh;
        private DevExpress.XtraLayout.LayoutControl layoutMain;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.LabelControl lblHeader;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraBars.BarButtonItem barBtnExportToDocx;
        private DevExpress.XtraBars.BarButtonItem barBtnExportToXlsx;
        private DevExpress.XtraBars.BarButtonItem barBtnExportToRtf;

        // Component initialization
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PowerSchemeSettings));
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem10 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip11 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem11 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip12 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem12 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip13 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem13 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip14 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem14 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip15 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem15 = new DevExpress.Utils.ToolTipItem();
            this.comboPowerScheme = new DevExpress.XtraEditors.ComboBoxEdit();
            this.layoutMain = new DevExpress.XtraLayout.LayoutControl();
            this.gridPowerSettings = new DevExpress.XtraGrid.GridControl();
            this.gridPowerSettingsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSubgroupNameString = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPowerSettingId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSettingName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSettingDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMinValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMaxValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCurrentValueAc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCurrentValueDc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCurrentValueAcNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCurrentValueDcNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lblHeader = new DevExpress.XtraEditors.LabelControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.toolBar = new DevExpress.XtraBars.Bar();
            this.barBtnEditSetting = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnBackupPowerPlan = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnExportToPdf = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnExportToCsv = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnExportToHtml = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnExportToDocx = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnExportToXlsx = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnExportToRtf = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barSeparator1 = new DevExpress.XtraBars.BarStaticItem();
            this.BarSeparator2 = new DevExpress.XtraBars.BarStaticItem();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.comboPowerScheme.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutMain)).BeginInit();
            this.layoutMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPowerSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPowerSettingsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // comboPowerScheme
            // 
            this.comboPowerScheme.Location = new System.Drawing.Point(513, 18);
            this.comboPowerScheme.Name = Strings.Get(107142188);
            this.comboPowerScheme.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown) });
            this.comboPowerScheme.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboPowerScheme.Size = new System.Drawing.Size(212, 20);
            this.comboPowerScheme.StyleController = this.layoutMain;
            this.comboPowerScheme.TabIndex = 3;
            this.comboPowerScheme.SelectedIndexChanged += new System.EventHandler(this.comboPowerScheme_SelectedIndexChanged);
            // 
            // layoutMain
            // 
            this.layoutMain.AllowCustomization = false;
            this.layoutMain.AutoScroll = false;
            this.layoutMain.Controls.Add(this.gridPowerSettings);
            this.layoutMain.Controls.Add(this.comboPowerScheme);
            this.layoutMain.Controls.Add(this.lblHeader);
            this.layoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutMain.Location = new System.Drawing.Point(0, 28);
            this.layoutMain.Name = Strings.Get(107396920);
            this.layoutMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1274, 753, 951, 841);
            this.layoutMain.OptionsView.AlwaysScrollActiveControlIntoView = false;
            this.layoutMain.Root = this.Root;
            this.layoutMain.Size = new System.Drawing.Size(755, 650);
            this.layoutMain.TabIndex = 14;
            this.layoutMain.Text = Strings.Get(107396871);
            // 
            // gridPowerSettings
            // 
            this.gridPowerSettings.Location = new System.Drawing.Point(7, 54);
            this.gridPowerSettings.MainView = this.gridPowerSettingsView;
            this.gridPowerSettings.Name = Strings.Get(107142195);
            this.gridPowerSettings.Size = new System.Drawing.Size(741, 589);
            this.gridPowerSettings.TabIndex = 4;
            this.gridPowerSettings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridPowerSettingsView });
            // 
            // gridPowerSettingsView
            // 
            this.gridPowerSettingsView.Appearance.Row.Options.UseTextOptions = true;
            this.gridPowerSettingsView.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridPowerSettingsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSubgroupNameString,
            this.gcPowerSettingId,
            this.gcSettingName,
            this.gcSettingDescription,
            this.gcMinValue,
            this.gcMaxValue,
            this.gcCurrentValueAc,
            this.gcCurrentValueDc,
            this.gcCurrentValueAcNum,
            this.gcCurrentValueDcNum});
            this.gridPowerSettingsView.GridControl = this.gridPowerSettings;
            this.gridPowerSettingsView.GroupCount = 1;
            this.gridPowerSettingsView.Name = Strings.Get(107142170);
            this.gridPowerSettingsView.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridPowerSettingsView.OptionsBehavior.AutoSelectAllInEditor = false;
            this.gridPowerSettingsView.OptionsBehavior.Editable = false;
            this.gridPowerSettingsView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcSubgroupNameString, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridPowerSettingsView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridPowerSettingsView_PopupMenuShowing);
            this.gridPowerSettingsView.DoubleClick += new System.EventHandler(this.gridPowerSettingsView_DoubleClick);
            // 
            // gcSubgroupNameString
            // 
            this.gcSubgroupNameString.AppearanceHeader.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.gcSubgroupNameString.AppearanceHeader.Options.UseFont = true;
            this.gcSubgroupNameString.Caption = Strings.Get(107148318);
            this.gcSubgroupNameString.FieldName = Strings.Get(107148305);
            this.gcSubgroupNameString.Name = Strings.Get(107148792);
            this.gcSubgroupNameString.OptionsColumn.AllowEdit = false;
            this.gcSubgroupNameString.OptionsColumn.AllowFocus = false;
            this.gcSubgroupNameString.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcSubgroupNameString.OptionsFilter.AllowAutoFilter = false;
            this.gcSubgroupNameString.OptionsFilter.AllowFilter = false;
            this.gcSubgroupNameString.Visible = true;
            this.gcSubgroupNameString.VisibleIndex = 0;
            // 
            // gcPowerSettingId
            // 
            this.gcPowerSettingId.AppearanceHeader.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.gcPowerSettingId.AppearanceHeader.Options.UseFont = true;
            this.gcPowerSettingId.Caption = Strings.Get(107148763);
            this.gcPowerSettingId.FieldName = Strings.Get(107150224);
            this.gcPowerSettingId.Name = Strings.Get(107148714);
            this.gcPowerSettingId.OptionsColumn.AllowEdit = false;
            this.gcPowerSettingId.OptionsColumn.AllowFocus = false;
            this.gcPowerSettingId.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcPowerSettingId.OptionsFilter.AllowAutoFilter = false;
            this.gcPowerSettingId.OptionsFilter.AllowFilter = false;
            this.gcPowerSettingId.Visible = true;
            this.gcPowerSettingId.VisibleIndex = 0;
            // 
            // gcSettingName
            // 
            this.gcSettingName.AppearanceHeader.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.gcSettingName.AppearanceHeader.Options.UseFont = true;
            this.gcSettingName.Caption = Strings.Get(107354056);
            this.gcSettingName.FieldName = Strings.Get(107148328);
            this.gcSettingName.Name = Strings.Get(107148721);
            this.gcSettingName.OptionsColumn.AllowEdit = false;
            this.gcSettingName.OptionsColumn.AllowFocus = false;
            this.gcSettingName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcSettingName.Visible = true;
            this.gcSettingName.VisibleIndex = 1;
            // 
            // gcSettingDescription
            // 
            this.gcSettingDescription.AppearanceHeader.Font = new System.Drawing.Font(Strings.Get(107393973), 8.25F, System.Drawing.FontStyle.Bold);
            this.gcSettingDescription.AppearanceHeader.Options.UseFont = true;
            this.gcSettingDescription.Caption = Strings.Get(107144774);
            this.gcSettingDescription.FieldName = Strings.Get(107142653);
            this.gcSettingDescription.Name = Strings.Get(107142596);
            this.gcSettingDescription.OptionsColumn.AllowEdit = false;
            this.gcSettingDescription.OptionsColumn.AllowFocus = false;
            this.gcSettingDescription.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcSettingDescription.OptionsFilter.AllowAutoFilter = false;
            this.gcSettingDescription.OptionsFilter.AllowFilter = false;
            this.gcSettingDescription.Visible = true;
            this.gcSettingDescription.VisibleIndex = 2;
            // 
            // gcMinValue
            // 
            this.gcMinValue.AppearanceCell.Options.UseTextOptions = true;
            this.gcMinValue.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcMinValue.AppearanceHeader.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.gcMinValue.AppearanceHeader.Options.UseFont = true;
            this.gcMinValue.AppearanceHeader.Options.UseTextOptions = true;
            this.gcMinValue.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcMinValue.Caption = Strings.Get(107142567);
            this.gcMinValue.FieldName = Strings.Get(107142586);
            this.gcMinValue.Name = Strings.Get(107142537);
            this.gcMinValue.OptionsColumn.AllowEdit = false;
            this.gcMinValue.OptionsColumn.AllowFocus = false;
            this.gcMinValue.Visible = true;
            this.gcMinValue.VisibleIndex = 5;
            // 
            // gcMaxValue
            // 
            this.gcMaxValue.AppearanceCell.Options.UseTextOptions = true;
            this.gcMaxValue.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcMaxValue.AppearanceHeader.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.gcMaxValue.AppearanceHeader.Options.UseFont = true;
            this.gcMaxValue.AppearanceHeader.Options.UseTextOptions = true;
            this.gcMaxValue.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcMaxValue.Caption = Strings.Get(107142552);
            this.gcMaxValue.FieldName = Strings.Get(107142507);
            this.gcMaxValue.Name = Strings.Get(107142522);
            this.gcMaxValue.OptionsColumn.AllowEdit = false;
            this.gcMaxValue.OptionsColumn.AllowFocus = false;
            this.gcMaxValue.Visible = true;
            this.gcMaxValue.VisibleIndex = 6;
            // 
            // gcCurrentValueAc
            // 
            this.gcCurrentValueAc.AppearanceCell.Options.UseTextOptions = true;
            this.gcCurrentValueAc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcCurrentValueAc.AppearanceHeader.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.gcCurrentValueAc.AppearanceHeader.Options.UseFont = true;
            this.gcCurrentValueAc.AppearanceHeader.Options.UseTextOptions = true;
            this.gcCurrentValueAc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcCurrentValueAc.Caption = Strings.Get(107387977);
            this.gcCurrentValueAc.FieldName = Strings.Get(107142473);
            this.gcCurrentValueAc.Name = Strings.Get(107148700);
            this.gcCurrentValueAc.OptionsColumn.AllowEdit = false;
            this.gcCurrentValueAc.OptionsColumn.AllowFocus = false;
            this.gcCurrentValueAc.Visible = true;
            this.gcCurrentValueAc.VisibleIndex = 3;
            // 
            // gcCurrentValueDc
            // 
            this.gcCurrentValueDc.AppearanceCell.Options.UseTextOptions = true;
            this.gcCurrentValueDc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcCurrentValueDc.AppearanceHeader.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.gcCurrentValueDc.AppearanceHeader.Options.UseFont = true;
            this.gcCurrentValueDc.AppearanceHeader.Options.UseTextOptions = true;
            this.gcCurrentValueDc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcCurrentValueDc.Caption = Strings.Get(107387959);
            this.gcCurrentValueDc.FieldName = Strings.Get(107142480);
            this.gcCurrentValueDc.Name = Strings.Get(107148643);
            this.gcCurrentValueDc.OptionsColumn.AllowEdit = false;
            this.gcCurrentValueDc.OptionsColumn.AllowFocus = false;
            this.gcCurrentValueDc.Visible = true;
            this.gcCurrentValueDc.VisibleIndex = 4;
            // 
            // gcCurrentValueAcNum
            // 
            this.gcCurrentValueAcNum.AppearanceCell.Options.UseTextOptions = true;
            this.gcCurrentValueAcNum.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcCurrentValueAcNum.AppearanceHeader.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.gcCurrentValueAcNum.AppearanceHeader.Options.UseFont = true;
            this.gcCurrentValueAcNum.AppearanceHeader.Options.UseTextOptions = true;
            this.gcCurrentValueAcNum.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcCurrentValueAcNum.Caption = Strings.Get(107142455);
            this.gcCurrentValueAcNum.FieldName = Strings.Get(107142418);
            this.gcCurrentValueAcNum.Name = Strings.Get(107141885);
            this.gcCurrentValueAcNum.OptionsColumn.AllowEdit = false;
            this.gcCurrentValueAcNum.OptionsColumn.AllowFocus = false;
            // 
            // gcCurrentValueDcNum
            // 
            this.gcCurrentValueDcNum.AppearanceCell.Options.UseTextOptions = true;
            this.gcCurrentValueDcNum.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcCurrentValueDcNum.AppearanceHeader.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.gcCurrentValueDcNum.AppearanceHeader.Options.UseFont = true;
            this.gcCurrentValueDcNum.AppearanceHeader.Options.UseTextOptions = true;
            this.gcCurrentValueDcNum.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcCurrentValueDcNum.Caption = Strings.Get(107141824);
            this.gcCurrentValueDcNum.FieldName = Strings.Get(107141819);
            this.gcCurrentValueDcNum.Name = Strings.Get(107141766);
            this.gcCurrentValueDcNum.OptionsColumn.AllowEdit = false;
            this.gcCurrentValueDcNum.OptionsColumn.AllowFocus = false;
            // 
            // lblHeader
            // 
            this.lblHeader.Appearance.Font = new System.Drawing.Font(Strings.Get(107393973), 14F);
            this.lblHeader.Appearance.Options.UseFont = true;
            this.lblHeader.Location = new System.Drawing.Point(20, 17);
            this.lblHeader.Name = Strings.Get(107396285);
            this.lblHeader.Size = new System.Drawing.Size(165, 23);
            this.lblHeader.StyleController = this.layoutMain;
            this.lblHeader.TabIndex = 13;
            this.lblHeader.Text = Strings.Get(107397352);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.emptySpaceItem3});
            this.Root.Name = Strings.Get(107396399);
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.Root.Size = new System.Drawing.Size(755, 650);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControlItem1.Control = this.lblHeader;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 10);
            this.layoutControlItem1.Name = Strings.Get(107396074);
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(15, 2, 2, 2);
            this.layoutControlItem1.Size = new System.Drawing.Size(182, 27);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.AppearanceItemCaption.Font = new System.Drawing.Font(Strings.Get(107393973), 8.25F, System.Drawing.FontStyle.Bold);
            this.layoutControlItem2.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItem2.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControlItem2.Control = this.comboPowerScheme;
            this.layoutControlItem2.Location = new System.Drawing.Point(385, 10);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(360, 24);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(360, 24);
            this.layoutControlItem2.Name = Strings.Get(107395587);
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 25, 2, 2);
            this.layoutControlItem2.Size = new System.Drawing.Size(360, 27);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.Text = Strings.Get(107141737);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(109, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.gridPowerSettings;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 47);
            this.layoutControlItem3.Name = Strings.Get(107396390);
            this.layoutControlItem3.Size = new System.Drawing.Size(745, 593);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(182, 10);
            this.emptySpaceItem1.Name = Strings.Get(107395384);
            this.emptySpaceItem1.Size = new System.Drawing.Size(203, 27);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 37);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(0, 10);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem2.Name = Strings.Get(107391789);
            this.emptySpaceItem2.Size = new System.Drawing.Size(745, 10);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(0, 10);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem3.Name = Strings.Get(107391800);
            this.emptySpaceItem3.Size = new System.Drawing.Size(745, 10);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.toolBar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barBtnEditSetting,
            this.barBtnBackupPowerPlan,
            this.barSeparator1,
            this.barBtnExportToPdf,
            this.barBtnExportToHtml,
            this.barBtnExportToCsv,
            this.BarSeparator2,
            this.barBtnRefresh,
            this.barBtnExportToDocx,
            this.barBtnExportToXlsx,
            this.barBtnExportToRtf});
            this.barManager.MaxItemId = 12;
            this.barManager.OptionsLayout.LayoutVersion = Strings.Get(107397816);
            this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
            // 
            // toolBar
            // 
            this.toolBar.BarName = Strings.Get(107123673);
            this.toolBar.DockCol = 0;
            this.toolBar.DockRow = 0;
            this.toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnEditSetting),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnBackupPowerPlan),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnExportToPdf, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnExportToCsv),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnExportToHtml),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnExportToDocx),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnExportToXlsx),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnExportToRtf),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnRefresh, true)});
            this.toolBar.OptionsBar.DisableClose = true;
            this.toolBar.Text = Strings.Get(107123673);
            // 
            // barBtnEditSetting
            // 
            this.barBtnEditSetting.Caption = Strings.Get(107388755);
            this.barBtnEditSetting.Id = 1;
            this.barBtnEditSetting.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107141744))));
            this.barBtnEditSetting.Name = Strings.Get(107141691);
            toolTipItem7.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107397850))));
            toolTipItem7.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipItem7.Text = Strings.Get(107141634);
            superToolTip7.Items.Add(toolTipItem7);
            this.barBtnEditSetting.SuperTip = superToolTip7;
            this.barBtnEditSetting.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnEditSetting_ItemClick);
            // 
            // barBtnBackupPowerPlan
            // 
            this.barBtnBackupPowerPlan.Caption = Strings.Get(107142137);
            this.barBtnBackupPowerPlan.Id = 2;
            this.barBtnBackupPowerPlan.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107142128))));
            this.barBtnBackupPowerPlan.Name = Strings.Get(107142067);
            toolTipItem8.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107397753))));
            toolTipItem8.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipItem8.Text = Strings.Get(107142038);
            superToolTip8.Items.Add(toolTipItem8);
            this.barBtnBackupPowerPlan.SuperTip = superToolTip8;
            this.barBtnBackupPowerPlan.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnBackupPowerPlan_ItemClick);
            // 
            // barBtnExportToPdf
            // 
            this.barBtnExportToPdf.Caption = Strings.Get(107142001);
            this.barBtnExportToPdf.Id = 4;
            this.barBtnExportToPdf.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107141980))));
            this.barBtnExportToPdf.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107141899))));
            this.barBtnExportToPdf.Name = Strings.Get(107141362);
            toolTipItem9.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107397648))));
            toolTipItem9.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipItem9.Text = Strings.Get(107141337);
            superToolTip9.Items.Add(toolTipItem9);
            this.barBtnExportToPdf.SuperTip = superToolTip9;
            this.barBtnExportToPdf.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnExportToPdf_ItemClick);
            // 
            // barBtnExportToCsv
            // 
            this.barBtnExportToCsv.Caption = Strings.Get(107141260);
            this.barBtnExportToCsv.Id = 6;
            this.barBtnExportToCsv.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107141271))));
            this.barBtnExportToCsv.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107141190))));
            this.barBtnExportToCsv.Name = Strings.Get(107141133);
            toolTipItem10.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107398067))));
            toolTipItem10.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipItem10.Text = Strings.Get(107141140);
            superToolTip10.Items.Add(toolTipItem10);
            this.barBtnExportToCsv.SuperTip = superToolTip10;
            this.barBtnExportToCsv.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnExportToCsv_ItemClick);
            // 
            // barBtnExportToHtml
            // 
            this.barBtnExportToHtml.Caption = Strings.Get(107141575);
            this.barBtnExportToHtml.Id = 5;
            this.barBtnExportToHtml.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107141586))));
            this.barBtnExportToHtml.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107141533))));
            this.barBtnExportToHtml.Name = Strings.Get(107141444);
            toolTipItem11.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107397889))));
            toolTipItem11.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipItem11.Text = Strings.Get(107141419);
            superToolTip11.Items.Add(toolTipItem11);
            this.barBtnExportToHtml.SuperTip = superToolTip11;
            this.barBtnExportToHtml.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnExportToHtml_ItemClick);
            // 
            // barBtnExportToDocx
            // 
            this.barBtnExportToDocx.Caption = Strings.Get(107141402);
            this.barBtnExportToDocx.Id = 9;
            this.barBtnExportToDocx.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107140837))));
            this.barBtnExportToDocx.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107140816))));
            this.barBtnExportToDocx.Name = Strings.Get(107140759);
            toolTipItem12.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107397228))));
            toolTipItem12.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipItem12.Text = Strings.Get(107140734);
            superToolTip12.Items.Add(toolTipItem12);
            this.barBtnExportToDocx.SuperTip = superToolTip12;
            this.barBtnExportToDocx.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnExportToDocx_ItemClick);
            // 
            // barBtnExportToXlsx
            // 
            this.barBtnExportToXlsx.Caption = Strings.Get(107140653);
            this.barBtnExportToXlsx.Id = 10;
            this.barBtnExportToXlsx.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107140612))));
            this.barBtnExportToXlsx.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107141071))));
            this.barBtnExportToXlsx.Name = Strings.Get(107141046);
            toolTipItem13.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107397627))));
            toolTipItem13.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipItem13.Text = Strings.Get(107141021);
            superToolTip13.Items.Add(toolTipItem13);
            this.barBtnExportToXlsx.SuperTip = superToolTip13;
            this.barBtnExportToXlsx.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnExportToXlsx_ItemClick);
            // 
            // barBtnExportToRtf
            // 
            this.barBtnExportToRtf.Caption = Strings.Get(107140940);
            this.barBtnExportToRtf.Id = 11;
            this.barBtnExportToRtf.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107140951))));
            this.barBtnExportToRtf.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107140870))));
            this.barBtnExportToRtf.Name = Strings.Get(107140301);
            toolTipItem14.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107397470))));
            toolTipItem14.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipItem14.Text = Strings.Get(107140308);
            superToolTip14.Items.Add(toolTipItem14);
            this.barBtnExportToRtf.SuperTip = superToolTip14;
            this.barBtnExportToRtf.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnExportToRtf_ItemClick);
            // 
            // barBtnRefresh
            // 
            this.barBtnRefresh.Caption = Strings.Get(107385297);
            this.barBtnRefresh.Id = 8;
            this.barBtnRefresh.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107140231))));
            this.barBtnRefresh.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107140218))));
            this.barBtnRefresh.Name = Strings.Get(107123024);
            toolTipItem15.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107364037))));
            toolTipItem15.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipItem15.Text = Strings.Get(107385297);
            superToolTip15.Items.Add(toolTipItem15);
            this.barBtnRefresh.SuperTip = superToolTip15;
            this.barBtnRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnRefresh_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(755, 28);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 678);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(755, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 28);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 650);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(755, 28);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 650);
            // 
            // barSeparator1
            // 
            this.barSeparator1.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barSeparator1.Caption = Strings.Get(107146949);
            this.barSeparator1.Id = 3;
            this.barSeparator1.Name = Strings.Get(107140133);
            // 
            // BarSeparator2
            // 
            this.BarSeparator2.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.BarSeparator2.Caption = Strings.Get(107146949);
            this.BarSeparator2.Id = 7;
            this.BarSeparator2.Name = Strings.Get(107140144);
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = Strings.Get(107140123);
            // 
            // PowerSchemeSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutMain);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = Strings.Get(107140602);
            this.Size = new System.Drawing.Size(755, 678);
            this.Load += new System.EventHandler(this.PowerSchemeSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.comboPowerScheme.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutMain)).EndInit();
            this.layoutMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridPowerSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPowerSettingsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
