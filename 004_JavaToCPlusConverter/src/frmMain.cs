/*
 * Main window of a source-code converter. Main decides the edition and the command-line flag, then
 * builds this form; its constructor wires the menus and both tabs, and OnLoad restores fonts, tab
 * and (outside command-line mode) the window and history before it runs any command-line
 * conversion. The first tab converts a folder (or, where App.SupportsProjects, a project) through
 * ConversionManager.Convert and lists past conversions read from TorbeLio.ConversionHistory. The
 * second tab converts a pasted, inserted or dropped snippet through Conversion.ConvertSnippet and
 * shows colored output. Menu, toolbar and context-menu handlers mostly funnel into a few shared
 * methods, which return early while App.IsConverting is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

internal class frmMain : GradientBackgroundForm
{
	/// <summary>
	/// Key under which OnFormClosing stores the snippet source pane width and AdjustLayout reads it
	/// back the first time the snippet tab is laid out.
	/// </summary>
	private const string SourcePaneWidthSetting = "Source Pane Width";
	/// <summary>
	/// Narrowest width in pixels either snippet pane may take; SetSourcePaneWidth clamps to it, and
	/// InitializeComponent gives the splitter the same MinSize and MinExtra, so dragging keeps the
	/// same limits.
	/// </summary>
	private const int MinimumPaneWidth = 50;
	/// <summary>
	/// Key for the index of the tab selected at closing; read and written only through the
	/// LastMainTab property.
	/// </summary>
	private const string LastMainTabSetting = "Last main tab";

	/// <summary>
	/// Source pane width divided by the snippet tab's client width, so a window resize keeps the
	/// split proportional; set by splitter1_SplitterMoved and by AdjustLayout on first display.
	/// </summary>
	private double sourcePaneWidthRatio;
	/// <summary>
	/// Last window state other than Minimized, recorded in OnResize and passed to
	/// WindowSettings.Save, so a form closed while minimized is not stored minimized.
	/// </summary>
	private FormWindowState lastWindowState;
	/// <summary>
	/// These four bounds hold the last position and size seen in Normal state; OnResize updates
	/// them only then, so closing while maximized still saves the restored-size bounds.
	/// </summary>
	private int normalLeft;
	private int normalTop;
	private int normalWidth;
	private int normalHeight;
	private ListViewSorter historySorter;
	private ListViewColumnResizer historyColumnResizer;

	/// <summary>
	/// Values are compared with tabMain.SelectedIndex, so their order must match the order of the
	/// pages added to tabMain: Aggregate is page 0 and Snippet is page 1.
	/// </summary>
	private enum TabType
	{
		Aggregate,
		Snippet
	}
	/// <summary>
	/// Result of ConversionType, which looks only at whether the project radio button is checked.
	/// </summary>
	private enum SourceType
	{
		ProjectOrSolutionSource,
		FolderSource
	}

	private readonly CodeFinder sourceFinder;
	private readonly CodeFinder targetFinder;
	/// <summary>
	/// Set in OnShown; until then OnResize and TabMain_SelectedIndexChanged skip AdjustLayout,
	/// which needs the form's final size.
	/// </summary>
	private bool loadComplete;
	/// <summary>
	/// Static because Main stores the arguments before the form exists; OnLoad reads them after
	/// construction.
	/// </summary>
	private static string[] commandLineArgs;
	/// <summary>
	/// Assigned only in the VB/C# editions (through ClearLaunchConvertedFilesPath and
	/// SetLaunchConvertedFilesPath) and when a history item's destination is a file.
	/// </summary>
	private string launchConvertedFilesPath;
	/// <summary>
	/// Folder opened by the View target folder link and passed to Conversion.ViewMessages; set
	/// through SetConvertedFolderPath or by a history double-click.
	/// </summary>
	private string convertedFolderPath;
	/// <summary>
	/// These four flags are decided in OnLoad and acted on in OnShown, so each prompt appears only
	/// after the form is visible; at most one of the license, expiry or newer-version prompts is
	/// shown.
	/// </summary>
	private bool showLicenseAgreement;
	private bool subscriptionExpiring;
	private bool newerVersionAvailable;
	private DateTime expirationDate;
	/// <summary>
	/// False until AdjustLayout first lays out the snippet tab; the first layout uses the stored
	/// width, and every later one scales the ratio.
	/// </summary>
	private bool snippetTabDisplayed;

	/// <summary>
	/// Holds the chosen output file layout. outputStructure_SelectedIndexChanged clears both flags
	/// before setting one, so after a selection at most one is true, and both false means separate
	/// .h and .cpp files.
	/// </summary>
	private class ConversionPreferences
	{
		/// <summary>
		/// The Key constants name stored settings. The Item constants are the combo box texts,
		/// matched by string in SelectOutputStructureItem and outputStructure_SelectedIndexChanged,
		/// so changing an item text changes which entry is recognized.
		/// </summary>
		public const string HeaderFilesOnlySettingKey = "Output Header Files Only";
		public const string HeaderFilesOnlyItem = "Traditional: header files only";
		public const string HeaderAndSourceFilesItem = "Traditional: .h and .cpp files";
		public const string ModuleInterfaceUnitsSettingKey = "Output module interface units";
		public const string ModuleInterfaceUnitsItem = "Modern: module interface units";
		public void SetOutputHeaderFilesOnly(bool value)
		{
			OutputHeaderFilesOnly = value;
		}

		/// <summary>
		/// The true default lasts only until InitializeMenus loads the stored value, whose fallback
		/// is false.
		/// </summary>
		public bool OutputHeaderFilesOnly { get; private set; } = true;

		public bool OutputModuleInterfaceUnits {get; private set;}
		public void SetOutputModuleInterfaceUnits(bool value)
		{
			OutputModuleInterfaceUnits = value;
		}
	}
	/// <summary>
	/// Single instance behind OutputWithoutSourceFiles and OutputModuleInterfaceUnits, which
	/// SaveOutput and other code read when writing output.
	/// </summary>
	private readonly ConversionPreferences outputPreferences = new ConversionPreferences();

	/// <summary>
	/// Order matters: UI.MainForm is set before anything that may call back into the form, the two
	/// finders need the text boxes created by InitializeComponent, and the menus and tabs are set
	/// up before the splash screen appears.
	/// </summary>
	public frmMain()
	{
		InitializeComponent();

		UI.MainForm = this;

		SetTitle();

		this.sourceFinder = new CodeFinder(txtSourceCode, this);
		this.targetFinder = new CodeFinder(txtTargetCode, this);

		// Editions listed here have no project conversion, so the first tab is labelled as a
		// folder converter only.
		if (App.IsJavaToVB || App.IsJavaToCSharp)
		{
			tabMain.TabPages[0].Text = "Folder Converter";
		}
		else
		{
			tabMain.TabPages[0].Text = "Project && Folder Converter";
		}

		mnuCompareConvertedCodeToOriginalCode.Click += CompareHistoryItem_Click;

		if (App.IsVBToCSharp || App.IsCSharpToVB)
		{
			mnuLaunchProject.Click += LaunchProject_Click;
			linkLaunchConvertedProject.LinkClicked += LaunchConvertedProject_LinkClicked;
			// Spreads the links between View target folder and Messages with integer division.
			// With designer positions 12 and 771 the sum is 783, so Launch sits at 783/3 - 20 =
			// 241 and Compare at 2*783/3 - 20 = 502; without the launch link, Compare sits at
			// 783/2 - 30 = 361.
			linkLaunchConvertedProject.Left = (linkViewTargetFolder.Left + linkConversionMessages.Left) / 3 - 20;
			linkCompare.Left = (2 * (linkViewTargetFolder.Left + linkConversionMessages.Left) / 3) - 20;
		}
		else
		{
			this.mnuLaunchProject.Visible = false;
			this.linkLaunchConvertedProject.Visible = false;
			this.linkCompare.Left = (this.linkViewTargetFolder.Left + linkConversionMessages.Left) / 2 - 30;
		}
		InitializeMenus();
		InitializeAggregateTab();

		// The designer's placeholder entry keeps the Samples submenu present; it is hidden so that
		// only entries added by AddSample and AddSampleGroup show.
		mnuSamplesHidden.Visible = false;

		if (!UI.CommandLineMode)
		{
			JavaToCPlusConverter.ConverterJavaToCSharpGui.LoadSampleComboBox();
		}
		frmAbout splashScreenForm = null;

		// In command-line mode the window starts minimized and no splash screen is created, so
		// splashScreenForm stays null; the Close call below is guarded by the same flag.
		if (UI.CommandLineMode)
		{
			this.WindowState = FormWindowState.Minimized;
		}
		else
		{
			splashScreenForm = new frmAbout(false);

			splashScreenForm.Show();
			splashScreenForm.Refresh();
		}

		SelectAggregateTab();

		txtSourceCode.AllowDrop = true;
		txtSourceCode.DragDrop += SourceCode_DragDrop;
		txtSourceCode.DragEnter += SourceCode_DragEnter;

		// The 1.5-second pause runs in both modes and comes before TorbeLio.Initialize, while any
		// splash screen is still showing.
		Thread.Sleep(1500);
		TorbeLio.Initialize();

		if (!UI.CommandLineMode)
		{
			splashScreenForm.Close();
		}
	}
	/// <summary>
	/// Shows the product name with a Free Edition suffix until UnlockEdition or
	/// ActivatePremiumEdition clears App.IsFreeEdition and calls this again.
	/// </summary>
	private void SetTitle()
	{
		if (App.IsFreeEdition)
		{
			this.Text = App.ProductName + " (Free Edition)";
		}
		else
		{
			this.Text = App.ProductName;
		}
	}

	/// <summary>
	/// Shared by every option item in both the Options menu and the toolbar drop-down; ignored
	/// while a conversion runs.
	/// </summary>
	private void OptionMenuItem_Click(object sender, EventArgs e)
	{
		if (App.IsConverting)
		{
			return;
		}

		// Menu texts are dialog names plus "...", so trimming the trailing dots recovers the name:
		// "Snippet Fonts..." becomes "Snippet Fonts". TrimEnd drops every trailing dot, including
		// any that belong to the name itself.
		string optionDialogName = ((ToolStripItem)sender).Text.TrimEnd('.');

		// When OptionDialog.Create returns null for the name, no dialog is shown and no changes
		// are applied.
		using (Form optionDialog = OptionDialog.Create(optionDialogName, -1))
		{
			if (optionDialog != null && optionDialog.ShowDialog(this) == DialogResult.OK)
			{
				bool messageBoxShown = false;
				ApplyOptionChanges(optionDialogName, ref messageBoxShown);
			}
		}
	}

	/// <summary>
	/// Applies an accepted option dialog, chosen by its name. messageBoxShown is passed by
	/// reference so that setting_search, which applies several dialogs in a row, reconverts the
	/// snippet at most once. Every branch ends with the settings saved and closed.
	/// </summary>
	private void ApplyOptionChanges(string optionDialogName, ref bool messageBoxShown)
	{
		// A formatting option only matters when both snippet panes already hold text; the snippet
		// is then converted again with an empty file name and path.
		if (OptionDialog.IsFormattingOption(optionDialogName) && OriginalCode.Length > 0 && ConvertedCode.Length > 0)
		{
			if (!messageBoxShown)
			{
				Conversion.ConvertSnippet("", "", false);
				messageBoxShown = true;
			}
		}
		else if (optionDialogName == "Snippet Syntax Coloring")
		{
			// Recoloring only applies to existing output; an empty pane is skipped.
			if (txtTargetCode.Text.Length > 0)
			{
				ShowColoredCode(txtTargetCode.Text);
			}
		}
		else if (optionDialogName == "Snippet Fonts")
		{
			// A font never saved (null) leaves the box its own font.
			txtSourceCode.Font = UI.SnippetSourceFont ?? txtSourceCode.Font;
			txtTargetCode.Font = UI.SnippetTargetFont ?? txtTargetCode.Font;
			if (txtTargetCode.Text.Length > 0)
			{
				ShowColoredCode(txtTargetCode.Text);
			}
		}
		else if (App.SupportsProjects && optionDialogName == "Project Conversion Groups")
		{
			// Runs only where projects are supported; it rebuilds the Convert Group submenu from
			// the stored list.
			RefreshConversionGroups();
		}

		TorbeLio.Save();
		TorbeLio.Close();
	}
	/// <summary>
	/// Builds the Options menu and the toolbar Options drop-down as twin item lists wired to the
	/// same handlers, then adapts the project, output-structure and edition controls. The paired
	/// blocks must stay in step so that both menus offer the same commands.
	/// </summary>
	private void InitializeMenus()
	{
		foreach (string optionDialogName in OptionDialog.OptionDialogNames)
		{
			ToolStripMenuItem optionItem = new ToolStripMenuItem(optionDialogName + "...");
			this.mnuOptionsHeader.DropDownItems.Add(optionItem);
			optionItem.Click += OptionMenuItem_Click;
			ToolStripMenuItem toolbarOptionItem = new ToolStripMenuItem(optionDialogName + "...");
			this.tbOptionsDropDown.DropDownItems.Add(toolbarOptionItem);
			toolbarOptionItem.Click += OptionMenuItem_Click;
		}

		this.mnuOptionsHeader.DropDownItems.Add(new ToolStripSeparator());
		ToolStripMenuItem findOptionItem = new ToolStripMenuItem("&Find in Option Dialogs...");
		this.mnuOptionsHeader.DropDownItems.Add(findOptionItem);
		findOptionItem.Click += setting_search;

		this.tbOptionsDropDown.DropDownItems.Add(new ToolStripSeparator());
		ToolStripMenuItem toolbarFindOptionItem = new ToolStripMenuItem("&Find in Option Dialogs...");
		this.tbOptionsDropDown.DropDownItems.Add(toolbarFindOptionItem);
		toolbarFindOptionItem.Click += setting_search;

		ToolStripMenuItem exportOptionsItem = new ToolStripMenuItem("&Export Options to XML File...");
		this.mnuOptionsHeader.DropDownItems.Add(exportOptionsItem);
		exportOptionsItem.Click += ExportOptions_Click;

		ToolStripMenuItem toolbarExportOptionsItem = new ToolStripMenuItem("&Export Options to XML File...");
		this.tbOptionsDropDown.DropDownItems.Add(toolbarExportOptionsItem);
		toolbarExportOptionsItem.Click += ExportOptions_Click;

		ToolStripMenuItem importOptionsItem = new ToolStripMenuItem("&Import Options from XML File...");
		this.mnuOptionsHeader.DropDownItems.Add(importOptionsItem);
		importOptionsItem.Click += ImportOptions_Click;

		ToolStripMenuItem toolbarImportOptionsItem = new ToolStripMenuItem("&Import Options from XML File...");
		this.tbOptionsDropDown.DropDownItems.Add(toolbarImportOptionsItem);
		toolbarImportOptionsItem.Click += ImportOptions_Click;

		ToolStripMenuItem resetOptionsItem = new ToolStripMenuItem("&Backup && Reset Options to Default...");
		this.mnuOptionsHeader.DropDownItems.Add(resetOptionsItem);
		resetOptionsItem.Click += ResetOptions_Click;

		ToolStripMenuItem toolbarResetOptionsItem = new ToolStripMenuItem("&Backup && Reset Options to Default...");
		this.tbOptionsDropDown.DropDownItems.Add(toolbarResetOptionsItem);
		toolbarResetOptionsItem.Click += ResetOptions_Click;

		if (App.IsVBToCSharp || App.IsCSharpToVB)
		{
			this.mnuConvertProject.Text = "Convert &Project or Solution";
		}
		if (App.SupportsProjects)
		{
			this.mnuCopyrights.Click += Copyrights_Click;
			this.mnuConvertProject.Click += ConvertProject_Click;
		}
		else
		{
			this.mnuCopyrights.Visible = false;
			this.mnuConvertProject.Visible = false;
			this.mnuConvertGroup.Visible = false;
		}

		// The handler is attached before any selection, and the order of the items sets their
		// indices: 0 is .h and .cpp files, 1 is header files only, 2 is module interface units.
		// SelectOutputStructureItem then selects one, which raises the handler and writes the
		// choice back.
		cboOutputStructure.SelectedIndexChanged += outputStructure_SelectedIndexChanged;
		cboOutputStructure.Items.AddRange(new object[] {ConversionPreferences.HeaderAndSourceFilesItem, ConversionPreferences.HeaderFilesOnlyItem, ConversionPreferences.ModuleInterfaceUnitsItem});

		// Both stored flags fall back to false, which selects the .h and .cpp layout.
		outputPreferences.SetOutputHeaderFilesOnly(TorbeLio.GetBool(ConversionPreferences.HeaderFilesOnlySettingKey, false));
		outputPreferences.SetOutputModuleInterfaceUnits(TorbeLio.GetBool(ConversionPreferences.ModuleInterfaceUnitsSettingKey, false));

		SelectOutputStructureItem();

		if (App.IsJavaToCSharp)
		{
			mnuQuickFolderConvert.Click += QuickFolderConvert_Click;
		}

		UpdateEditionControls();

		mnuSave.Text = "&Save " + App.TargetLanguageName + " Output...";
		tbSave.ToolTipText = "Save " + App.TargetLanguageName + " output";

		tbConvert.ToolTipText = "Convert " + App.SourceLanguageName + " code";

		// Tests and Quick Folder Convert are hidden in every edition, after any click wiring
		// above.
		this.mnuTests.Visible = false;
		this.mnuQuickFolderConvert.Visible = false;

		mnuAbout.Text = "&About " + App.ProductName;

		// The new build toolbar button appears only when App.ShowNewBuildButton is set.
		tbNewBuild.Visible = App.ShowNewBuildButton;
	}
	/// <summary>
	/// Applies changes for every dialog that the search dialog reports as selected, whatever result
	/// the dialog returned; sharing one messageBoxShown keeps the snippet reconversion to one.
	/// </summary>
	private void setting_search(object sender, EventArgs e)
	{
		using (OptionSearchDialog searchDialog = new OptionSearchDialog())
		{
			searchDialog.ShowDialog(this);
			bool messageBoxShown = false;
			foreach (string optionName in searchDialog.SelectedOptionDialogNames)
			{
				ApplyOptionChanges(optionName, ref messageBoxShown);
			}
		}
	}

	/// <summary>
	/// Passing false only disables Convert Group; the toolbar and Clear commands keep their state,
	/// because the snippet tab sets them from its own pane contents.
	/// </summary>
	private void EnableAggregateCommands(bool enabled)
	{
		if (App.SupportsProjects)
		{
			if (enabled)
			{
				// Enabled only when RefreshConversionGroups has added at least one group.
				this.mnuConvertGroup.Enabled = this.mnuConvertGroup.DropDownItems.Count > 0;
			}
			else
			{
				this.mnuConvertGroup.Enabled = false;
			}
		}
		if (enabled)
		{
			tbConvert.Enabled = true;
			this.tbClear.Enabled = true;
			this.mnuClear.Enabled = true;
		}
	}

	/// <summary>
	/// The select-all, copy-all and save menu items are disabled here whatever visible is; on the
	/// snippet tab UpdateTabState then calls UpdateTargetCommands, which enables them again when
	/// there is output.
	/// </summary>
	private void ShowSnippetCommands(bool visible)
	{
		this.tbPaste.Visible = visible;
		this.tbInsertFile.Visible = visible;
		this.tbCopyAllConvertedCode.Visible = visible;
		this.tbSave.Visible = visible;
		this.tbFind.Visible = visible;
		mnuInsertFile.Enabled = visible;
		mnuTargetSelectAll.Enabled = false;
		mnuCopyAllConvertedCodeViaMainMenu.Enabled = false;
		mnuSave.Enabled = false;
		this.mnuFind.Enabled = visible;
		mnuFindAgain.Enabled = visible && CodeFinder.HasSearchText;
		mnuCut.Enabled = visible;
		mnuCopy.Enabled = visible;
		mnuPaste.Enabled = visible;
		mnuUndo.Enabled = visible;
	}

	/// <summary>
	/// Sets menu state and tooltips for the first tab; with projects supported, the project radio
	/// button decides between project and folder mode.
	/// </summary>
	public void SelectAggregateTab()
	{
		if (App.SupportsProjects)
		{
			SnippetModeEnabled = false;
			ProjectModeEnabled = optConvertProject.Checked;
			FolderModeEnabled = !optConvertProject.Checked;
			ShowSnippetCommands(false);
			EnableAggregateCommands(true);
			return;
		}
		FolderModeEnabled = true;
		SnippetModeEnabled = false;
		ShowSnippetCommands(false);
		EnableAggregateCommands(true);
	}

	/// <summary>
	/// Only a mode setter given true rewrites the Convert tooltip and the Clear texts, so the
	/// snippet texts set here are not undone by the false calls around it.
	/// </summary>
	public void SelectSnippetTab()
	{
		FolderModeEnabled = false;
		SnippetModeEnabled = true;
		if (App.SupportsProjects)
		{
			ProjectModeEnabled = false;
		}
		ShowSnippetCommands(true);
		EnableAggregateCommands(false);
	}

	/// <summary>
	/// Called by conversion code to toggle Convert and Cancel; in editions without projects it does
	/// nothing.
	/// </summary>
	public bool ProjectConversionEnabled
	{
		set
		{
			if (App.SupportsProjects)
			{
				SetConvertButtons(value);
				this.mnuConvertProject.Enabled = value;
			}
		}
	}

	public bool FolderConversionEnabled
	{
		set
		{
			SetConvertButtons(value);
			this.mnuConvertFolder.Enabled = value;
			this.mnuQuickFolderConvert.Enabled = value;
		}
	}

	/// <summary>
	/// Convert and Cancel are kept opposite: exactly one of the two is enabled.
	/// </summary>
	private void SetConvertButtons(bool enabled)
	{
		this.tbConvert.Enabled = enabled;
		tbCancel.Enabled = !enabled;
	}

	/// <summary>
	/// The three write-only mode setters each enable their own menu items and, only when set to
	/// true, rewrite the shared Convert tooltip and Clear texts, so the last true assignment
	/// decides them.
	/// </summary>
	private bool ProjectModeEnabled
	{
		set
		{
			if (App.SupportsProjects)
			{
				mnuConvertProject.Enabled = value;
				if (value)
				{
					if (App.IsVBToCSharp || App.IsCSharpToVB)
					{
						tbConvert.ToolTipText = "Convert project or solution";
					}
					else
					{
						tbConvert.ToolTipText = "Convert project";
					}
					tbClear.ToolTipText = "Clear source & target";
					mnuClear.Text = "Clear Source && Target";
				}
			}
		}
	}
	private bool SnippetModeEnabled
	{
		set
		{
			this.mnuConvertSnippet.Enabled = value;
			if (value)
			{
				tbConvert.ToolTipText = "Convert snippet";
				tbClear.ToolTipText = "Clear original & converted code";
				mnuClear.Text = "Clear Original && Converted Code";
			}
		}
	}

	private bool FolderModeEnabled
	{
		set
		{
			this.mnuConvertFolder.Enabled = value;
			this.mnuQuickFolderConvert.Enabled = value;
			if (value)
			{
				tbConvert.ToolTipText = "Convert folder";
				tbClear.ToolTipText = "Clear source & target folders";
				mnuClear.Text = "Clear Source && Target Folders";
			}
		}
	}

	public void UpdateFindAgain()
	{
		this.mnuFindAgain.Enabled = CodeFinder.HasSearchText;
	}

	/// <summary>
	/// True for both the headers-only and the module-interface layouts, that is whenever no
	/// separate .cpp files are produced; SaveOutput passes it to ConversionManager.SaveOutput.
	/// </summary>
	public bool OutputWithoutSourceFiles
	{
		get
		{
			return outputPreferences.OutputHeaderFilesOnly || outputPreferences.OutputModuleInterfaceUnits;
		}
	}
	public bool OutputModuleInterfaceUnits
	{
		get
		{
			return outputPreferences.OutputModuleInterfaceUnits;
		}
	}
	/// <summary>
	/// Selects the combo entry that matches the stored flags, then refreshes OutputSettings.
	/// Headers-only wins if both flags were stored true. With neither flag set, index 0 is taken,
	/// which is the .h and .cpp entry. If no item text matches, nothing is selected and
	/// OutputSettings is not updated.
	/// </summary>
	private void SelectOutputStructureItem()
	{
		for (int index = 0; index < cboOutputStructure.Items.Count; index++)
		{
			bool isSelected = false;
			if (outputPreferences.OutputHeaderFilesOnly)
			{
				isSelected = cboOutputStructure.Items[index].ToString() == ConversionPreferences.HeaderFilesOnlyItem;
			}
			else if (outputPreferences.OutputModuleInterfaceUnits)
			{
				isSelected = cboOutputStructure.Items[index].ToString() == ConversionPreferences.ModuleInterfaceUnitsItem;
			}
			else
			{
				isSelected = true;
			}
			if (isSelected)
			{
				cboOutputStructure.SelectedIndex = index;
				JavaToCPlusConverter.OutputSettings.Update();
				return;
			}
		}
	}

	/// <summary>
	/// Selects all target text before copying, so the whole output goes to the clipboard and the
	/// selection stays visible afterwards.
	/// </summary>
	private void CopyAllConvertedCode()
	{
		txtTargetCode.SelectAll();
		txtTargetCode.Copy();
	}

	private void SampleItem_Click(object sender, EventArgs e)
	{
		// The sample path is kept in the menu item's Tag by AddSample and AddSampleGroup.
		JavaToCPlusConverter.ConverterJavaToCSharpGui.ConvertInCSharp(true, ((ToolStripItem) sender).Tag.ToString());
	}

	public void AddSample(string name, string samplePath)
	{
		this.mnuSamples.DropDownItems.Add(name, null, SampleItem_Click).Tag = samplePath;
	}

	/// <summary>
	/// Creates a submenu named name with one entry per dictionary pair: the key becomes the entry
	/// text and the value its sample path.
	/// </summary>
	public void AddSampleGroup(string name, Dictionary<string, string> samples)
	{
		ToolStripItem groupItem = this.mnuSamples.DropDownItems.Add(name, null, null);
		foreach (KeyValuePair<string, string> item in samples)
		{
			((ToolStripMenuItem) groupItem).DropDownItems.Add(item.Key, null, SampleItem_Click).Tag = item.Value;
		}
	}

	/// <summary>
	/// Editions with projects show both radio buttons with language-specific labels and start in
	/// project mode. The others hide the project row and move the remaining controls up 24 pixels
	/// to close the gap.
	/// </summary>
	private void InitializeAggregateTab()
	{
		if (App.SupportsProjects)
		{
			lblSource.Visible = false;
			optConvertProject.CheckedChanged += ConvertProject_CheckedChanged;
			cmdProjectBrowse.Click += ProjectBrowse_Click;
			if (App.IsVBToCSharp || App.IsCSharpToVB)
			{
				optConvertProject.Text = App.SourceLanguageName + " &project/solution:";
			}
			else
			{
				optConvertProject.Text = App.SourceLanguageName + " &source project:";
			}
			optConvertFolderFiles.Text = App.SourceLanguageName + " &source folder:";
			lblTarget.Text = App.TargetLanguageName + " &target folder:";
			// The designer already checks this button, so setting it again may raise no
			// CheckedChanged; UpdateSourceTypeControls is therefore called directly so the enable
			// states are set either way.
			optConvertProject.Checked = true;
			UpdateSourceTypeControls();

			ShowProgress(false);
		}
		else
		{
			optConvertFolderFiles.Visible = false;
			optConvertProject.Visible = false;
			txtProjectSource.Visible = false;
			cmdProjectBrowse.Visible = false;
			lblSource.Top -= 24;
			lblTarget.Top -= 24;
			txtFolderSource.Top -= 24;
			txtTarget.Top -= 24;
			cmdFolderBrowse.Top -= 24;
			cmdTargetBrowse.Top -= 24;
			cmdConvert.Top -= 24;
			cmdCancel.Top -= 24;
			lblPass.Top -= 24;
			lblFile.Top -= 24;
			lblProgress.Top -= 24;
			prgProgress.Top -= 24;
			lblSource.Text = App.SourceLanguageName + " &source folder:";
			lblTarget.Text = App.TargetLanguageName + " &target folder:";

			ShowProgress(false);
		}
	}

	/// <summary>
	/// Entry point. The edition is decided before the form is built because the constructor and
	/// InitializeMenus read App.IsFreeEdition.
	/// </summary>
	[STAThread]
	private static void Main(string[] args)
	{
		Application.EnableVisualStyles();

		try
		{
			// Any exception from the license check leaves the program running as the Free Edition.
			App.IsFreeEdition = !App.IsLicensed();
		}
		catch
		{
			// if there are any licensing problems, run as the Free Edition
			App.IsFreeEdition = true;
		}

		// Unhandled exceptions on the UI thread are routed to UnhandledExceptionHandler instead of
		// ending the program.
		Application.ThreadException += new ThreadExceptionEventHandler(new UnhandledExceptionHandler().OnThreadException);

		commandLineArgs = args;
		// Any argument switches on command-line mode, unless App.IsCommandLineRestricted is set
		// and the edition is not VB/C#. In that case the arguments are still stored and OnLoad
		// still acts on them, but the window is not minimized and OnShown does not close it.
		if (!App.IsCommandLineRestricted || App.IsVBToCSharp || App.IsCSharpToVB)
		{
			UI.CommandLineMode = commandLineArgs.Length > 0;
		}

		Application.Run(new frmMain());
	}

	/// <summary>
	/// Loads a chosen source file into the snippet pane and converts it at once. It acts only on
	/// the snippet tab and only when no conversion is running, and it remembers the file's folder
	/// in UserSettings.SnippetDirectory for next time.
	/// </summary>
	private void InsertFile()
	{
		if (App.IsConverting)
		{
			return;
		}

		if (tabMain.SelectedIndex != (int)TabType.Snippet)
		{
			return;
		}

		string codeFileFilter = "";
		string defaultExtension = "";
		string initialDirectory = "";
		// For a source extension of .java the filter reads "Source Code Files (*.java)|*.java|All
		// Files (*.*)|*.*".
		codeFileFilter = "*" + App.SourceFileExtension;
		defaultExtension = App.SourceFileExtension;
		initialDirectory = UserSettings.SnippetDirectory;

		string filename = UI.SelectFile("Select a Code File to Convert", "Source Code Files (" + codeFileFilter + ")|" + codeFileFilter + "|All Files (*.*)|*.*", defaultExtension, initialDirectory, "", this);

		// An empty name means no file was chosen, and nothing changes.
		if (filename.Length > 0)
		{
			if (!File.Exists(filename))
			{
				UI.ShowError("The source code file selected does not exist.");
				return;
			}
			string path = System.IO.Path.GetDirectoryName(filename);
			string shortFilename = System.IO.Path.GetFileName(filename);

			string fileContent;
			FileUtility.ReadFile(filename, out fileContent);

			txtSourceCode.Text = fileContent;
			UserSettings.SnippetDirectory = path;

			Conversion.ConvertSnippet(shortFilename, path, true);
		}
	}

	/// <summary>
	/// Toggled around a snippet conversion; DoEvents lets the disabled state and the wait cursor
	/// paint before the work continues on the same thread.
	/// </summary>
	public bool SnippetControlsEnabled
	{
		set
		{
			SetConvertButtons(value);
			this.mnuConvertSnippet.Enabled = value;
			this.mnuSourceConvert.Enabled = value;
			this.mnuCancelConversion.Enabled = !value;
			txtSourceCode.UseWaitCursor = !value;
			Application.DoEvents();
		}
	}

	public void ConversionGroupItem_Click(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// The toolbar Convert button acts on whichever tab is selected: the folder tab goes through
	/// callConvert, and the snippet tab converts the pane's text.
	/// </summary>
	private void Convert()
	{
		if (App.IsConverting)
		{
			return;
		}
		if (tabMain.SelectedIndex == (int)TabType.Aggregate)
		{
			callConvert(false);
		}
		else if (tabMain.SelectedIndex == (int)TabType.Snippet)
		{
			Conversion.ConvertSnippet("", "", true);
		}
	}

	/// <summary>
	/// Enabling also resets each link's visited color so that new results look unvisited. In VB/C#
	/// editions the launch link needs a project or solution source, and comparing is never offered
	/// for a .sln source.
	/// </summary>
	public bool ResultLinksEnabled
	{
		set
		{
			if (value)
			{
				if (App.IsVBToCSharp || App.IsCSharpToVB)
				{
					linkLaunchConvertedProject.LinkVisited = false;
				}
				this.linkCompare.LinkVisited = false;
				linkConversionMessages.LinkVisited = false;
				linkViewTargetFolder.LinkVisited = false;
			}
			if (App.IsVBToCSharp || App.IsCSharpToVB)
			{
				if (ConversionType == SourceType.ProjectOrSolutionSource)
				{
					linkLaunchConvertedProject.Enabled = value;
				}
				else
				{
					linkLaunchConvertedProject.Enabled = false;
				}

				if (StringUtility.HasExtension(ProjectSource, ".sln"))
				{
					this.linkCompare.Enabled = false;
				}
				else
				{
					this.linkCompare.Enabled = value;
				}
			}
			else
			{
				this.linkCompare.Enabled = value;
			}
			linkConversionMessages.Enabled = value;
			linkViewTargetFolder.Enabled = value;
		}
	}

	/// <summary>
	/// Layout waits for loadComplete because this event can fire during OnLoad, when the saved tab
	/// is restored.
	/// </summary>
	private void TabMain_SelectedIndexChanged(object sender, EventArgs e)
	{
		this.UpdateTabState();

		if (loadComplete)
		{
			AdjustLayout();
		}
	}
	/// <summary>
	/// For the snippet tab, source and target commands are refreshed after SelectSnippetTab,
	/// because ShowSnippetCommands disables target items that only UpdateTargetCommands turns back
	/// on.
	/// </summary>
	private void UpdateTabState()
	{
		if (tabMain.SelectedIndex == (int)TabType.Aggregate)
		{
			SelectAggregateTab();
		}
		else if (tabMain.SelectedIndex == (int)TabType.Snippet)
		{
			SelectSnippetTab();
			UpdateSourceCommands();
			UpdateTargetCommands();
		}
	}
	/// <summary>
	/// Clears only the selected tab: the path boxes and result links on the folder tab, or both
	/// panes on the snippet tab. UpdateSourceTypeControls also calls this whenever the source type
	/// changes.
	/// </summary>
	public void ClearAll()
	{
		if (tabMain.SelectedIndex == (int)TabType.Aggregate)
		{
			if (App.SupportsProjects)
			{
				txtProjectSource.Text = "";
			}
			txtFolderSource.Text = "";
			txtTarget.Text = "";
			this.ResultLinksEnabled = false;
		}
		else if (tabMain.SelectedIndex == (int)TabType.Snippet)
		{
			txtTargetCode.Clear();
			txtSourceCode.Clear();
			UpdateTargetCommands();
		}
	}
	private void ConvertSnippet()
	{
		if (App.IsConverting)
		{
			return;
		}
		Conversion.ConvertSnippet("", "", true);
	}
	/// <summary>
	/// Clamps the requested width so both panes keep at least MinimumPaneWidth; with a client width
	/// of 894, a request of 10 becomes 50 and 870 becomes 844. The call is ignored while the window
	/// is minimized.
	/// </summary>
	private void SetSourcePaneWidth(int width)
	{
		if (WindowState != FormWindowState.Minimized)
		{
			if (width < MinimumPaneWidth)
			{
				txtSourceCode.Width = MinimumPaneWidth;
			}
			else if (width > tabSnippet.ClientSize.Width - MinimumPaneWidth)
			{
				txtSourceCode.Width = tabSnippet.ClientSize.Width - MinimumPaneWidth;
			}
			else
			{
				txtSourceCode.Width = width;
			}
		}
	}
	/// <summary>
	/// Backed by the stored setting, with 0 (the first tab) when nothing was saved.
	/// </summary>
	private static int LastMainTab
	{
		get
		{
			return TorbeLio.GetInt(LastMainTabSetting, 0);
		}
		set
		{
			TorbeLio.SetInt(LastMainTabSetting, value);
		}
	}

	/// <summary>
	/// App.ShutDown runs in both modes, but in command-line mode nothing about the window is saved.
	/// Otherwise the window bounds, source pane width and selected tab are written before the
	/// settings are saved and closed.
	/// </summary>
	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		base.OnFormClosing(e);

		App.ShutDown();

		if (UI.CommandLineMode)
		{
			return;
		}

		WindowSettings.Save(this, lastWindowState, normalLeft, normalTop, normalWidth, normalHeight);

		TorbeLio.SetInt(SourcePaneWidthSetting, txtSourceCode.Width);

		LastMainTab = tabMain.SelectedIndex;

		TorbeLio.Save();
		TorbeLio.Close();
	}

	/// <summary>
	/// Runs before the form is shown. It builds the history sorter and column resizer, restores
	/// fonts, tab and window, runs any command-line conversion, and only records which start-up
	/// prompt OnShown should show.
	/// </summary>
	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);

		// Column index 2, Date Converted, is handed to ListViewSorter in its own list argument.
		historySorter = new ListViewSorter(this.lsvHistory, null, new List<int> {2});
		historyColumnResizer = new ListViewColumnResizer(this.lsvHistory, this);

		if (!UI.CommandLineMode)
		{
			fillHistory();
		}

		System.Drawing.Font sourceFont = UI.SnippetSourceFont;
		if (sourceFont != null)
		{
			txtSourceCode.Font = sourceFont;
		}

		System.Drawing.Font targetFont = UI.SnippetTargetFont;
		if (targetFont != null)
		{
			txtTargetCode.Font = targetFont;
		}

		colOriginalSource.Text = "Original " + App.SourceLanguageName + " Source";
		colResults.Text = "Converted " + App.TargetLanguageName + " Results";

		// Index 0 is already selected by the designer, so only a later tab needs selecting; an
		// out-of-range stored value is ignored.
		int currentTab = LastMainTab;
		if (currentTab > 0 && currentTab < tabMain.TabCount)
		{
			tabMain.SelectedIndex = currentTab;
			UpdateTabState();
		}

		if (!UI.CommandLineMode)
		{
			WindowSettings.Restore(this);
			AdjustLayout();
		}

		// Arguments are handled even outside command-line mode; the Free Edition refuses them with
		// a message and also skips the start-up prompts below.
		if (commandLineArgs.Length > 0)
		{
			if (App.IsFreeEdition)
			{
				UI.ShowCommandLineMessage("The Free Edition of " + App.ProductName + " does not support command line conversion.");
				return;
			}

			bool options = false;
			if (commandLineArgs.Length > 1)
			{
				// Only the last argument is checked for an options file, and only when there are
				// at least two arguments. A .dat file stops with a message. A .opt file is loaded
				// and options is set true even when loading fails, in which case a not-found
				// message is shown and the conversion still runs.
				if (StringUtility.EndsWith(commandLineArgs[commandLineArgs.Length - 1].ToLower(), ".dat"))
				{
					UI.ShowCommandLineMessage("Command line conversion now only accepts the options file ('.opt' extension). You can generate this from the converter File menu in UI mode.");
					return;
				}
				else if (StringUtility.EndsWith(commandLineArgs[commandLineArgs.Length - 1].ToLower(), ".opt"))
				{
					options = true;
					string filePath = Path.GetFullPath(commandLineArgs[commandLineArgs.Length - 1].Trim());
					if (!TorbeLio.TryLoadOptionsFile(filePath))
					{
						UI.ShowCommandLineMessage("The file " + filePath + " was not found.");
					}
				}
			}
			JavaToCPlusConverter.CommandLine.Run(commandLineArgs, options);
		}

		if (!UI.CommandLineMode)
		{
			// A pending license agreement takes priority; returning here leaves the expiry and
			// version checks unset.
			if (!Options.Current.LicenseAgreementAccepted && App.IsLicenseAgreementPending)
			{
				showLicenseAgreement = true;
				return;
			}
			if (!App.IsFreeEdition)
			{
				expirationDate = App.SubscriptionExpirationDate;
				// Expiring means the date is known (not DateTime.MinValue) and less than 10 days
				// away. A newer version is only announced when no expiry warning is due.
				subscriptionExpiring = expirationDate != DateTime.MinValue && DateTime.Now.AddDays(10) > expirationDate;
			}
			if (!subscriptionExpiring && App.IsNewerVersionAvailable)
			{
				newerVersionAvailable = true;
			}
		}
	}
	/// <summary>
	/// loadComplete is set here so that later resizes and tab changes lay out the form. In UI mode
	/// at most one of the license agreement, expiry notice or newer-version notice appears,
	/// followed by a one-time translation notice for non-English cultures.
	/// </summary>
	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);

		loadComplete = true;

		if (!UI.CommandLineMode)
		{
			if (showLicenseAgreement)
			{
				using (frmLicenseAcceptance licenseAgreement = new frmLicenseAcceptance(true))
				{
					licenseAgreement.ShowDialog(this);
				}
			}
			else if (subscriptionExpiring)
			{
				// TimeSpan.Days truncates: 1 day and 20 hours left reports one day, and anything
				// under 24 hours reports today.
				int daysLeft = (expirationDate - DateTime.Now).Days;
				if (daysLeft == 0)
				{
					UI.ShowInformation("Your one-year subscription license for " + App.ProductName + " expires today.");
				}
				else if (daysLeft == 1)
				{
					UI.ShowInformation("Your one-year subscription license for " + App.ProductName + " is expiring in one day.");
				}
				else
				{
					UI.ShowInformation("Your one-year subscription license for " + App.ProductName + " is expiring in " + daysLeft.ToString() + " days.");
				}
			}
			else if (newerVersionAvailable)
			{
				UI.ShowInformation("A newer version of " + App.ProductName + " is available.");
			}

			// The flag is set for English cultures too, so the culture check happens only once.
			if (!FileUtility.TranslationNoticeShown)
			{
				if (CultureInfo.CurrentCulture.TwoLetterISOLanguageName != "en")
				{
					using (frmTranslationNotice translationNotice = new frmTranslationNotice(true))
					{
						if (translationNotice.ShowDialog(this) == DialogResult.OK)
						{
							TorbeLio.Save();
						}
					}
				}
				FileUtility.TranslationNoticeShown = true;
			}
		}
		else
		{
			// The command line's work (or its refusal) is done in OnLoad: the program ends.
			Close();
		}
	}

	/// <summary>
	/// With Unix line endings, every CRLF in the output becomes LF before coloring, and a CRLF is
	/// appended either way. The target commands are then refreshed so that save and copy follow the
	/// new text.
	/// </summary>
	public void ShowConvertedCode(string convertedCode)
	{
		if (Options.Current.UseUnixLineEndings)
		{
			convertedCode = StringFunctions.Replace(convertedCode, "\r\n", "\n", true, false, true);
		}
		this.ShowColoredCode(convertedCode + "\r\n");
		UpdateTargetCommands();
	}

	private void LaunchConvertedProject_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
	}

	/// <summary>
	/// Trailing slashes, backslashes and spaces are trimmed from both paths before they are
	/// compared as folders.
	/// </summary>
	private void Compare_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		linkCompare.LinkVisited = true;

		string sourceFolder = txtFolderSource.Text.Trim().TrimEnd('\\', '/', ' ');
		string targetFolder = txtTarget.Text.Trim().TrimEnd('\\', '/', ' ');

		ComparePaths(sourceFolder, targetFolder);
	}

	/// <summary>
	/// The checks depend on the edition. VB/C# editions and project editions check that a file or
	/// folder source exists and show an error for a missing path. Other editions collect both file
	/// lists and open frmCompare only when at least one source file was found.
	/// </summary>
	private void ComparePaths(string sourcePath, string targetPath)
	{
		if (App.IsVBToCSharp || App.IsCSharpToVB)
		{
			if (File.Exists(sourcePath))
			{
				string sourceSolutionFilename = sourcePath;
				if (File.Exists(sourceSolutionFilename))
				{
					string destinationSolutionFilename = targetPath;
					if (File.Exists(destinationSolutionFilename))
					{
						return;
					}
					UI.ShowError(this, "The file " + destinationSolutionFilename + " was not found.");
					return;
				}
				UI.ShowError(this, "The file " + sourceSolutionFilename + " was not found.");
				return;
			}
			else if (Directory.Exists(sourcePath))
			{
				List<string> sourceFiles;
				List<string> targetFiles;
				setCompareFilePaths(sourcePath, targetPath, out sourceFiles, out targetFiles);
				return;
			}
		}
		else if (App.SupportsProjects)
		{
			if (File.Exists(sourcePath))
			{
				string sourceProjectFilename = sourcePath;
				if (File.Exists(sourceProjectFilename))
				{
					string destinationFolder = targetPath;
					if (!Directory.Exists(destinationFolder))
					{
						UI.ShowError(this, "The path " + destinationFolder + " was not found.");
						return;
					}
				}
				else
				{
					UI.ShowError(this, "The file " + sourceProjectFilename + " was not found.");
					return;
				}
			}
			else if (Directory.Exists(sourcePath))
			{
				List<string> sourceFiles;
				List<string> targetFiles;
				setCompareFilePaths(sourcePath, targetPath, out sourceFiles, out targetFiles);
				return;
			}
		}
		else
		{
			List<string> sourceFiles;
			List<string> targetFiles;
			setCompareFilePaths(sourcePath, targetPath, out sourceFiles, out targetFiles);
			if (sourceFiles.Count > 0)
			{
				using (frmCompare prompt = new frmCompare(sourceFiles, targetFiles))
				{
					prompt.ShowDialog(this);
				}
			}
		}
	}

	/// <summary>
	/// Opens the folder of the latest result or of the history item loaded by a double-click.
	/// </summary>
	private void ViewTargetFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		linkViewTargetFolder.LinkVisited = true;
		FileUtility.OpenFolder(convertedFolderPath);
	}

	private void ConversionMessages_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		linkConversionMessages.LinkVisited = true;
		Conversion.ViewMessages(convertedFolderPath);
	}

	/// <summary>
	/// Opens the help topic for the selected tab; any other index shows nothing.
	/// </summary>
	private void ShowHelpForCurrentTab()
	{
		if (tabMain.SelectedIndex == (int)TabType.Aggregate)
		{
			App.ShowHelp("folder-conversion");
		}
		else if (tabMain.SelectedIndex == (int)TabType.Snippet)
		{
			App.ShowHelp("file-and-snippet-conversion");
		}
	}

	/// <summary>
	/// Clicking a column sorts by it, and the column and resulting order are saved so that
	/// fillHistory sorts the same way next time.
	/// </summary>
	private void History_ColumnClick(object sender, ColumnClickEventArgs e)
	{
		historySorter.Sort(e.Column, false, true);
		UserSettings.HistorySortColumn = e.Column;
		UserSettings.HistorySortOrder = historySorter.SortOrder;
		UI.AutoSizeColumns(lsvHistory);
	}

	/// <summary>
	/// Copies the selected row into the path boxes, then enables the result links to match what the
	/// destination is now on disk. In VB/C# editions a file means a converted project or solution;
	/// in all editions a folder means converted files. Nothing is enabled if the destination no
	/// longer exists.
	/// </summary>
	private void History_DoubleClick(object sender, EventArgs e)
	{
		string sourcePath = lsvHistory.SelectedItems[0].SubItems[0].Text;
		string destinationPath = lsvHistory.SelectedItems[0].SubItems[1].Text;
		setDataFromHistory(sourcePath, destinationPath);

		if (App.IsVBToCSharp || App.IsCSharpToVB)
		{
			ClearLaunchConvertedFilesPath();
		}

		// Cleared before the checks, so a destination that has vanished leaves no stale folder
		// behind the links.
		convertedFolderPath = "";
		this.ResultLinksEnabled = false;

		if (App.IsVBToCSharp || App.IsCSharpToVB)
		{
			if (File.Exists(destinationPath))
			{
				optConvertProject.Checked = true;
				launchConvertedFilesPath = destinationPath;
				linkLaunchConvertedProject.Enabled = true;
				linkViewTargetFolder.Enabled = true;
				this.linkCompare.Enabled = true;
				linkConversionMessages.Enabled = true;
			}
			else if (Directory.Exists(destinationPath))
			{
				optConvertFolderFiles.Checked = true;
				convertedFolderPath = destinationPath;
				linkLaunchConvertedProject.Enabled = false;
				linkViewTargetFolder.Enabled = true;
				this.linkCompare.Enabled = true;
				linkConversionMessages.Enabled = true;
			}
		}
		else if (Directory.Exists(destinationPath))
		{
			convertedFolderPath = destinationPath;
			linkViewTargetFolder.Enabled = true;
			this.linkCompare.Enabled = true;
			linkConversionMessages.Enabled = true;
		}
	}

	/// <summary>
	/// Repeats each selected row in turn and stops before the next row once App.IsCancelled is set.
	/// multipleItems is passed on to the conversion and decides whether a summary message is shown
	/// at the end.
	/// </summary>
	private void RepeatConversion_Click(object sender, EventArgs e)
	{
		bool multipleItems = lsvHistory.SelectedItems.Count > 1;
		foreach (ListViewItem historyItem in lsvHistory.SelectedItems)
		{
			if (App.IsCancelled)
			{
				return;
			}
			string sourcePath = historyItem.SubItems[0].Text;
			string destinationPath = historyItem.SubItems[1].Text;
			setDataFromHistory(sourcePath, destinationPath);
			callConvert(multipleItems);
		}

		if (multipleItems)
		{
			UI.ShowInformation("The repeat conversion of the selected items is complete.");
		}
	}
	/// <summary>
	/// Sources ending in .sln, .csproj or .vbproj go to the project box and others to the folder
	/// box. Each setter checks its radio button first, which can clear the path boxes through
	/// UpdateSourceTypeControls, so the target is set last to survive that clearing.
	/// </summary>
	private void setDataFromHistory(string sourcePath, string destinationPath)
	{
		if (App.SupportsProjects)
		{
			if (StringFunctions.EndsWith(sourcePath, -1, ".sln", false, false, false) || StringFunctions.EndsWith(sourcePath, -1, ".csproj", false, false, false) || StringFunctions.EndsWith(sourcePath, -1, ".vbproj", false, false, false))
			{
				ProjectSource = sourcePath;
			}
			else
			{
				FolderSource = sourcePath;
			}
		}
		else
		{
			FolderSource = sourcePath;
		}

		if (App.IsVBToCSharp || App.IsCSharpToVB)
		{
			if (StringFunctions.EndsWith(destinationPath, -1, ".sln", false, false, false) || StringFunctions.EndsWith(destinationPath, -1, ".csproj", false, false, false) || StringFunctions.EndsWith(destinationPath, -1, ".vbproj", false, false, false))
			{
				// A destination naming a solution or project file is cut to its folder, so
				// out\App.sln becomes out. A name without a backslash leaves the target box
				// unchanged.
				int separatorIndex = destinationPath.LastIndexOf('\\');
				if (separatorIndex > -1)
				{
					TargetFolder = destinationPath.Substring(0, separatorIndex);
				}
			}
			else
			{
				TargetFolder = destinationPath;
			}
		}
		else
		{
			TargetFolder = destinationPath;
		}
	}
	/// <summary>
	/// The item actions need exactly one selected row; repeat and remove work on any non-empty
	/// selection, and the repeat text becomes plural for several rows.
	/// </summary>
	private void HistoryMenu_Opening(object sender, CancelEventArgs e)
	{
		bool singleItem = lsvHistory.SelectedItems.Count == 1;
		mnuCompareConvertedCodeToOriginalCode.Enabled = singleItem;
		mnuViewDestinationFolder.Enabled = singleItem;
		mnuConversionMessages.Enabled = singleItem;

		if (App.IsVBToCSharp || App.IsCSharpToVB)
		{
			if (singleItem)
			{
				string destinationPath = lsvHistory.SelectedItems[0].SubItems[1].Text;
				mnuLaunchProject.Enabled = StringFunctions.EndsWith(destinationPath, -1, ".sln", false, false, false) || StringFunctions.EndsWith(destinationPath, -1, App.TargetProjectFileExtension, false, false, false);
			}
			else
			{
				mnuLaunchProject.Enabled = false;
			}
		}

		mnuRepeatConversion.Enabled = lsvHistory.SelectedItems.Count > 0;
		if (singleItem)
		{
			mnuRepeatConversion.Text = "&Repeat this Conversion";
		}
		else
		{
			mnuRepeatConversion.Text = "&Repeat these Conversions";
		}
		mnuDeleteFromList.Enabled = lsvHistory.SelectedItems.Count > 0;
		mnuClearEntireList.Enabled = lsvHistory.Items.Count > 0;
	}

	private void LaunchProject_Click(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// VB/C# editions open a solution or target project file as a project; every other destination
	/// is opened as a folder.
	/// </summary>
	private void ViewDestinationFolder_Click(object sender, EventArgs e)
	{
		if (lsvHistory.SelectedItems.Count == 1)
		{
			string destinationPath = lsvHistory.SelectedItems[0].SubItems[1].Text;
			if (App.IsVBToCSharp || App.IsCSharpToVB)
			{
				if (StringFunctions.EndsWith(destinationPath, -1, ".sln", false, false, false) || StringFunctions.EndsWith(destinationPath, -1, App.TargetProjectFileExtension, false, false, false))
				{
					FileUtility.OpenProject(destinationPath);
				}
				else
				{
					FileUtility.OpenFolder(destinationPath);
				}
			}
			else
			{
				FileUtility.OpenFolder(destinationPath);
			}
		}
	}

	/// <summary>
	/// Compares the selected row's source and destination through the same path checks as the
	/// Compare link.
	/// </summary>
	private void CompareHistoryItem_Click(object sender, EventArgs e)
	{
		string sourcePath = lsvHistory.SelectedItems[0].SubItems[0].Text;
		string destinationPath = lsvHistory.SelectedItems[0].SubItems[1].Text;

		ComparePaths(sourcePath, destinationPath);
	}

	/// <summary>
	/// Fills both lists for frmCompare. When either folder is missing, or the source has no files
	/// with the source extension, it shows an error and leaves both lists empty. How target files
	/// are found depends on the language pair.
	/// </summary>
	private void setCompareFilePaths(string sourceDirectoryPath, string destinationDirectoryPath, out List<string> sourceFiles, out List<string> targetFiles)
	{
		sourceFiles = new List<string>();
		targetFiles = new List<string>();
		if (Directory.Exists(sourceDirectoryPath))
		{
			if (Directory.Exists(destinationDirectoryPath))
			{
				FileUtility.GetFiles(sourceDirectoryPath, "*" + App.SourceFileExtension, sourceFiles);
				if (sourceFiles.Count > 0)
				{
					if (App.IsVBToCSharp || App.IsCSharpToVB || App.IsCSharpToPython || App.IsVBToPython)
					{
						for (int index = 0; index < sourceFiles.Count; index++)
						{
							// One-to-one mapping: the source folder prefix is replaced by the
							// target folder and the extension is swapped, so with .vb to .cs,
							// src\a\B.vb maps to dst\a\B.cs.
							string targetFile = StringFunctions.Replace(sourceFiles[index], sourceDirectoryPath, destinationDirectoryPath, false, true, true);
							targetFile = targetFile.Substring(0, targetFile.Length - App.SourceFileExtension.Length) + App.TargetFileExtension;
							targetFiles.Add(targetFile);
						}
					}
					else if (App.IsJavaToCPlus)
					{
						// One Java file can produce both a header and a source file, so all .h and
						// .cpp files (and .ixx module interface units) are collected instead of
						// mapping one-to-one. The two lists can then differ in length.
						string[] targetExtensions = new string[] {".h", ".cpp", ".ixx"};
						for (int index = 0; index < targetExtensions.Length; index++)
						{
							FileUtility.GetFiles(destinationDirectoryPath, "*" + targetExtensions[index], targetFiles);
						}
					}
					else
					{
						// Other pairs list every target-extension file in the destination, so the
						// two lists need not line up.
						FileUtility.GetFiles(destinationDirectoryPath, "*" + App.TargetFileExtension, targetFiles);
					}
				}
				else
				{
					UI.ShowError(this, "The path " + sourceDirectoryPath + " did not contain any original source code files.");
				}
			}
			else
			{
				UI.ShowError(this, "The path " + destinationDirectoryPath + " was not found.");
			}
		}
		else
		{
			UI.ShowError(this, "The path " + sourceDirectoryPath + " was not found.");
		}
	}

	/// <summary>
	/// Messages are looked up by the row's destination path.
	/// </summary>
	private void HistoryMessages_Click(object sender, EventArgs e)
	{
		if (lsvHistory.SelectedItems.Count == 1)
		{
			Conversion.ViewMessages(lsvHistory.SelectedItems[0].SubItems[1].Text);
		}
	}

	/// <summary>
	/// Removes entries by source path through TorbeLio.RemoveHistory, then rebuilds the list from
	/// the stored history.
	/// </summary>
	private void DeleteFromList_Click(object sender, EventArgs e)
	{
		if (lsvHistory.SelectedItems.Count > 0)
		{
			foreach (object selectedItem in lsvHistory.SelectedItems)
			{
				TorbeLio.RemoveHistory(((ListViewItem) selectedItem).SubItems[0].Text);
			}
			fillHistory();
		}
	}

	public void fillHistory()
	{
		WaitCursor.Add();

		try
		{
			lsvHistory.BeginUpdate();
			lsvHistory.ListViewItemSorter = null;
			lsvHistory.Items.Clear();

			Dictionary<string, List<KeyValuePair<string, string>>> pairs = TorbeLio.ConversionHistory;
			foreach (string sourcePath in pairs.Keys)
			{
				string destinationPath = "";
				foreach (KeyValuePair<string, string> item in pairs[sourcePath])
				{
					destinationPath = item.Key;
					string notes, warnings, toDos, dateConverted;
					string[] gridColumns = item.Value.Split('@');
					// With fewer than three fields the counts and date are empty; exactly four
					// fields supplies the date, and any other count leaves it empty.
					if (gridColumns.Length >= 3)
					{
						notes = gridColumns[0];
						warnings = gridColumns[1];
						toDos = gridColumns[2];
						if (gridColumns.Length == 4)
						{
							dateConverted = gridColumns[3];
						}
						else
						{
							dateConverted = "";
						}
					}
					else
					{
						notes = "";
						warnings = "";
						toDos = "";
						dateConverted = "";
					}

					ListViewItem historyDataRow = new ListViewItem(new string[] {sourcePath, destinationPath, dateConverted, getMessages(notes, warnings, toDos)});

					lsvHistory.Items.Add(historyDataRow);
				}
			}
		}
		finally
		{
			this.lsvHistory.EndUpdate();
			this.lsvHistory.ListViewItemSorter = historySorter;

			WaitCursor.Remove();
		}

		if (lsvHistory.Items.Count > 1)
		{
			historySorter.Sort(UserSettings.HistorySortColumn, UserSettings.HistorySortOrder, false);

			UI.AutoSizeColumns(this.lsvHistory);
		}
	}
	private string getMessages(string notes, string warnings, string toDos)
	{
		bool hasNotes = notes != "0";
		bool hasWarnings = warnings != "0";
		bool hasToDos = toDos != "0";
		string messages = "";

		if (hasNotes)
		{
			if (notes == "1")
			{
				messages += "1 note";
			}
			else
			{
				messages += notes + " notes";
			}
		}
		if (hasWarnings)
		{
			if (hasNotes && hasToDos)
			{
				messages += ", ";
			}
			else if (hasNotes && !hasToDos)
			{
				messages += " & ";
			}
			if (warnings == "1")
			{
				messages += "1 warning";
			}
			else
			{
				messages += warnings + " warnings";
			}
		}
		if (hasToDos)
		{
			if (hasNotes && hasWarnings)
			{
				messages += ", & ";
			}
			else if (hasNotes || hasWarnings)
			{
				messages += " & ";
			}
			if (toDos == "1")
			{
				messages += "1 'ToDo' note";
			}
			else
			{
				messages += toDos + " 'ToDo' notes";
			}
		}

		return messages;
	}

	/// <summary>
	/// Clears every stored entry, then rebuilds the now-empty list.
	/// </summary>
	private void ClearEntireList_Click(object sender, EventArgs e)
	{
		TorbeLio.ClearHistory();
		fillHistory();
	}

	private void ConvertProject_CheckedChanged(object sender, EventArgs e)
	{
		if (App.SupportsProjects)
		{
			UpdateSourceTypeControls();
		}
	}

	/// <summary>
	/// Picks a start point for the file dialog: a typed path that is an existing file is
	/// preselected; otherwise the typed folder, the last project folder or the last source folder
	/// is opened, in that order. Editions whose language pair is not listed return without a
	/// dialog.
	/// </summary>
	private void ProjectBrowse_Click(object sender, EventArgs e)
	{
		if (App.SupportsProjects)
		{
			if (App.IsConverting)
			{
				return;
			}

			string inputPath = txtProjectSource.Text.Trim();
			string savedInputPath;
			string initialDirectory;
			if (inputPath.Length > 0 && File.Exists(inputPath))
			{
				savedInputPath = inputPath;
				initialDirectory = "";
			}
			else
			{
				savedInputPath = "";
				if (inputPath.Length > 0 && Directory.Exists(inputPath))
				{
					initialDirectory = inputPath;
				}
				else if (UserSettings.LastProjectFolder.Length > 0 && Directory.Exists(UserSettings.LastProjectFolder))
				{
					initialDirectory = UserSettings.LastProjectFolder;
				}
				else if (UserSettings.LastSourceFolder.Length > 0 && Directory.Exists(UserSettings.LastSourceFolder))
				{
					initialDirectory = UserSettings.LastSourceFolder;
				}
				else
				{
					initialDirectory = "";
				}
			}

			string title, filter;
			if (App.IsVBToCSharp)
			{
				filter = "VB Project or Solution Files (*.vbproj;*.sln)|*.vb*proj;*.sln";
				title = "Select the VB Project or Solution File";
			}
			else if (App.IsCSharpToVB)
			{
				filter = "C# Project or Solution Files (*.csproj;*.sln)|*.cs*proj;*.sln";
				title = "Select the C# Project or Solution File";
			}
			else if (App.IsVBToCPlus || App.IsVBToJava)
			{
				filter = "VB Project Files (*.vbproj)|*.vb*proj";
				title = "Select the VB Project File";
			}
			else if (App.IsCSharpToCPlus || App.IsCSharpToJava)
			{
				filter = "C# Project Files (*.csproj)|*.cs*proj";
				title = "Select the C# Project File";
			}
			else
			{
				return;
			}

			string selectedPath = UI.SelectFile(title, filter, App.ProjectFileExtension, initialDirectory, savedInputPath, this);
			if (selectedPath.Length > 0)
			{
				txtProjectSource.Text = selectedPath;
			}
		}
	}

	/// <summary>
	/// Start folder for the dialog: the typed folder if it exists, then the last source folder,
	/// then the last project folder where projects are supported.
	/// </summary>
	private void FolderBrowse_Click(object sender, EventArgs e)
	{
		if (App.IsConverting)
		{
			return;
		}

		string initialDirectory = "";
		string folderPath = txtFolderSource.Text.Trim().TrimEnd('\\', '/', ' ');
		if (folderPath.Length > 0 && Directory.Exists(folderPath))
		{
			initialDirectory = folderPath;
		}
		else if (UserSettings.LastSourceFolder.Length > 0 && Directory.Exists(UserSettings.LastSourceFolder))
		{
			initialDirectory = UserSettings.LastSourceFolder;
		}
		else if (App.SupportsProjects && UserSettings.LastProjectFolder.Length > 0 && Directory.Exists(UserSettings.LastProjectFolder))
		{
			initialDirectory = UserSettings.LastProjectFolder;
		}
		else
		{
			initialDirectory = "";
		}

		string selectedFolderPath = UI.SelectFolder("Select the " + App.SourceLanguageName + " source folder", initialDirectory, false, this);
		if (selectedFolderPath.Length > 0)
		{
			txtFolderSource.Text = selectedFolderPath;
		}
	}

	/// <summary>
	/// Project mode asks for a location for the converted project; the else branch also covers
	/// editions whose folder radio button is hidden, where only folder conversion exists.
	/// </summary>
	private void TargetBrowse_Click(object sender, EventArgs e)
	{
		if (App.IsConverting)
		{
			return;
		}

		string folderPath = txtTarget.Text.Trim().TrimEnd('\\', '/', ' ');

		if (App.SupportsProjects && optConvertProject.Checked)
		{
			string initialDirectory;

			if (folderPath.Length > 0 && Directory.Exists(folderPath))
			{
				initialDirectory = folderPath;
			}
			else if (UserSettings.LastTargetFolder.Length > 0 && Directory.Exists(UserSettings.LastTargetFolder))
			{
				initialDirectory = UserSettings.LastTargetFolder;
			}
			else
			{
				initialDirectory = "";
			}

			string description;

			if (App.IsVBToCSharp || App.IsCSharpToVB)
			{
				description = "Select the location for the converted " + App.TargetLanguageName + " project or solution";
			}
			else
			{
				description = "Select the location for the converted " + App.TargetLanguageName + " project";
			}

			string selectedFolderPath = UI.SelectFolder(description, initialDirectory, true, this);
			if (selectedFolderPath.Length > 0)
			{
				txtTarget.Text = selectedFolderPath;
			}
		}
		else if (optConvertFolderFiles.Checked || !optConvertFolderFiles.Visible)
		{
			string initialDirectory;
			if (folderPath.Length > 0 && Directory.Exists(folderPath))
			{
				initialDirectory = folderPath;
			}
			else if (UserSettings.LastTargetFolder.Length > 0 && Directory.Exists(UserSettings.LastTargetFolder))
			{
				initialDirectory = UserSettings.LastTargetFolder;
			}
			else
			{
				initialDirectory = "";
			}

			string selectedFolderPath = UI.SelectFolder("Select the location for the converted " + App.TargetLanguageName + " files", initialDirectory, true, this);
			if (selectedFolderPath.Length > 0)
			{
				txtTarget.Text = selectedFolderPath;
			}
		}
	}

	private void Convert_Click(object sender, EventArgs e)
	{
		if (App.IsConverting)
		{
			return;
		}
		callConvert(false);
	}
	/// <summary>
	/// Reads the folder and target boxes through their trimming properties; repeatMultiple is true
	/// when several history rows are repeated.
	/// </summary>
	private void callConvert(bool repeatMultiple = false)
	{
		ConversionManager.Convert(FolderSource, TargetFolder, repeatMultiple, false);
	}

	private void Cancel_Click(object sender, EventArgs e)
	{
		App.CancelConversion();
	}

	/// <summary>
	/// Reports Project unless the project radio button is unchecked, whatever the edition.
	/// </summary>
	private SourceType ConversionType
	{
		get
		{
			if (!optConvertProject.Checked)
			{
				return SourceType.FolderSource;
			}
			else
			{
				return SourceType.ProjectOrSolutionSource;
			}
		}
	}

	/// <summary>
	/// Elapsed seconds come from Environment.TickCount milliseconds with integer division, so a
	/// start 12500 ms earlier reports 12 seconds. Command-line mode prints to the console instead
	/// of showing a message box.
	/// </summary>
	public void ShowConversionResult(int startTickCount, int lineCount)
	{
		string message;
		if (lineCount > 0)
		{
			int seconds = (Environment.TickCount - startTickCount) / 1000;
			message = "The conversion to " + App.TargetLanguageName + " is complete: " + App.ProductName + " converted " + lineCount.ToString() + " lines in " + seconds.ToString() + " seconds.";
		}
		else
		{
			message = "No lines of code were converted.";
		}
		if (UI.CommandLineMode)
		{
			System.Console.WriteLine(message);
		}
		else
		{
			UI.ShowInformation(message);
		}
	}
	public void FocusSourceCode()
	{
		txtSourceCode.Focus();
	}
	public void FocusProjectSource()
	{
		txtProjectSource.Focus();
	}
	public void FocusFolderSource()
	{
		txtFolderSource.Focus();
	}
	public void FocusTarget()
	{
		txtTarget.Focus();
	}
	/// <summary>
	/// Reads as empty and ignores writes in editions without projects. A non-empty value checks the
	/// project radio first, so any clearing that the switch triggers happens before the text is
	/// set.
	/// </summary>
	public string ProjectSource
	{
		get
		{
			if (App.SupportsProjects)
			{
				return txtProjectSource.Text.Trim();
			}
			return "";
		}
		set
		{
			if (App.SupportsProjects)
			{
				if (value.Length > 0)
				{
					optConvertProject.Checked = true;
				}
				txtProjectSource.Text = value;
			}
		}
	}

	/// <summary>
	/// Reads with trailing slashes, backslashes and spaces trimmed. Where projects exist, a
	/// non-empty value checks the folder radio first, with the same effect on clearing as
	/// ProjectSource.
	/// </summary>
	public string FolderSource
	{
		get
		{
			return txtFolderSource.Text.Trim().TrimEnd('\\', '/', ' ');
		}
		set
		{
			if (App.SupportsProjects && value.Length > 0)
			{
				optConvertFolderFiles.Checked = true;
			}
			txtFolderSource.Text = value;
		}
	}

	public string TargetFolder
	{
		get
		{
			return txtTarget.Text.Trim().TrimEnd('\\', '/', ' ');
		}
		set
		{
			txtTarget.Text = value;
		}
	}

	/// <summary>
	/// Hiding also empties the pass and file labels, so the next run starts blank.
	/// </summary>
	private void ShowProgress(bool visible)
	{
		prgProgress.Visible = visible;
		lblProgress.Visible = visible;
		lblPass.Visible = visible;
		lblFile.Visible = visible;
		if (visible)
		{
			lblProgress.Refresh();
		}
		else
		{
			lblPass.Text = "";
			lblPass.Refresh();
			lblFile.Text = "";
			lblFile.Refresh();
		}
	}

	/// <summary>
	/// Resets the bar to the range 0 to maximum, swaps Convert for Cancel, and calls DoEvents so
	/// the change paints before the conversion continues on this thread.
	/// </summary>
	public void StartProgress(int maximum)
	{
		this.ShowProgress(true);
		this.cmdConvert.Enabled = false;
		cmdCancel.Visible = true;
		prgProgress.Maximum = maximum;
		prgProgress.Minimum = 0;
		prgProgress.Value = 0;
		prgProgress.Refresh();
		Application.DoEvents();
	}
	public void EndProgress()
	{
		ShowProgress(false);
		this.cmdConvert.Enabled = true;
		cmdCancel.Visible = false;
		Application.DoEvents();
	}

	public void SetProgressMaximum(int maximum)
	{
		this.prgProgress.Maximum = maximum;
	}

	public void SetPassText(string text)
	{
		this.lblPass.Text = text;
		this.lblPass.Refresh();
	}

	/// <summary>
	/// A value outside the bar's range makes ProgressBar throw; the exception is swallowed and the
	/// bar keeps its old value. Long file names keep their end: with a limit of 40, a 60-character
	/// name shows "... " followed by its last 40 characters.
	/// </summary>
	public void UpdateProgress(string fileName, int value)
	{
		try
		{
			this.prgProgress.Value = value;
			prgProgress.Refresh();
		}
		catch
		{
		}

		int maxLength = this.MaxFileNameLength;
		if (fileName.Length > maxLength)
		{
			this.lblFile.Text = "... " + fileName.Substring(fileName.Length - maxLength);
		}
		else
		{
			this.lblFile.Text = fileName;
		}
		this.lblFile.Refresh();
	}

	/// <summary>
	/// Approximate number of characters that fit in the file label, from the form width: 900 gives
	/// (900 - 220) / 6.5 = 104, 500 gives 280 / 7 = 40, and 300 or less gives 20.
	/// </summary>
	private int MaxFileNameLength
	{
		get
		{
			int maxLength;
			if (Width > 600)
			{
				maxLength = (int)((Width - 220) / 6.5);
			}
			else if (Width > 300)
			{
				maxLength = (Width - 220) / 7;
			}
			else
			{
				maxLength = 20;
			}
			return maxLength;
		}
	}

	/// <summary>
	/// Double-clicking an empty target box suggests a target beside the source: the project file's
	/// folder or the source folder, followed by " - " and the target language name. Nothing is
	/// filled in if the source does not exist.
	/// </summary>
	private void Target_DoubleClick(object sender, EventArgs e)
	{
		if (txtTarget.Text.Trim().TrimEnd('\\', '/', ' ').Length == 0)
		{
			if (App.SupportsProjects && optConvertProject.Enabled && txtProjectSource.Text.Trim().Length > 0)
			{
				string projectPath = txtProjectSource.Text.Trim();
				if (StringFunctions.EndsWith(projectPath, -1, ".vbproj", false, false, false) || StringFunctions.EndsWith(projectPath, -1, ".csproj", false, false, false) || StringFunctions.EndsWith(projectPath, -1, ".sln", false, false, false))
				{
					if (File.Exists(projectPath))
					{
						txtTarget.Text = System.IO.Path.GetDirectoryName(projectPath) + " - " + App.TargetLanguageName;
					}
				}
			}
			else
			{
				if (optConvertFolderFiles.Enabled && txtFolderSource.Text.Trim().TrimEnd('\\', '/', ' ').Length > 0)
				{
					string folderPath = txtFolderSource.Text.Trim().TrimEnd('\\', '/', ' ');
					if (Directory.Exists(folderPath))
					{
						txtTarget.Text = folderPath + " - " + App.TargetLanguageName;
					}
				}
			}
		}
	}

	/// <summary>
	/// Enables the project or folder path controls to match the radio buttons, then clears the
	/// folder tab through ClearAll, so switching the source type empties both path boxes and the
	/// target.
	/// </summary>
	private void UpdateSourceTypeControls()
	{
		if (App.SupportsProjects)
		{
			bool projectSelected = optConvertProject.Checked;
			txtProjectSource.Enabled = projectSelected;
			cmdProjectBrowse.Enabled = projectSelected;
			txtFolderSource.Enabled = !projectSelected;
			cmdFolderBrowse.Enabled = !projectSelected;
			if (projectSelected)
			{
				ProjectModeEnabled = true;
				FolderModeEnabled = false;
			}
			else
			{
				ProjectModeEnabled = false;
				FolderModeEnabled = true;
			}
			ClearAll();
		}
	}

	/// <summary>
	/// A leading byte order mark character is dropped on reading, so conversion never sees it.
	/// Setting non-empty text moves the caret to the start.
	/// </summary>
	public string OriginalCode
	{
		get
		{
			return txtSourceCode.Text.TrimStart('\uFEFF');
		}
		set
		{
			txtSourceCode.Text = value;
			if (value.Length > 0)
			{
				txtSourceCode.SelectionStart = 0;
			}
		}
	}
	public string ConvertedCode
	{
		get
		{
			return txtTargetCode.Text;
		}
		set
		{
			txtTargetCode.Text = value;
		}
	}

	/// <summary>
	/// Each source action is enabled only when the source pane has non-blank text; Clear also
	/// counts the target pane. UpdateTargetCommands also sets both scroll items, so whichever
	/// method runs last decides them.
	/// </summary>
	private void UpdateSourceCommands()
	{
		bool hasSource = txtSourceCode.Text.Trim().Length > 0;
		bool hasTarget = txtTargetCode.Text.Trim().Length > 0;
		tbConvert.Enabled = hasSource;
		this.mnuConvertSnippet.Enabled = hasSource;
		this.mnuSourceConvert.Enabled = hasSource;
		this.cmdConvertSnippet.Enabled = hasSource;
		this.mnuSourceSelectAll.Enabled = hasSource;
		this.mnuSourceCopyAll.Enabled = hasSource;
		this.mnuSourceClear.Enabled = hasSource;
		this.cmdClearSource.Enabled = hasSource;
		this.mnuClear.Enabled = hasSource || hasTarget;
		this.tbClear.Enabled = hasSource || hasTarget;
		this.mnuSourceFind.Enabled = hasSource;
		this.mnuScrollConvertedCodeToSamePosition.Enabled = hasSource;
		this.mnuScrollOriginalCodeToSamePosition.Enabled = hasSource;
		this.mnuSourceCopy.Enabled = hasSource;
		this.mnuSourceCut.Enabled = hasSource;
	}
	/// <summary>
	/// Each output action is enabled only when the converted pane holds non-blank text.
	/// </summary>
	private void UpdateTargetCommands()
	{
		bool hasTarget = txtTargetCode.Text.Trim().Length > 0;
		this.tbSave.Enabled = hasTarget;
		this.mnuSave.Enabled = hasTarget;
		this.mnuTargetSave.Enabled = hasTarget;
		this.cmdSaveSnippet.Enabled = hasTarget;
		this.mnuTargetCopyAll.Enabled = hasTarget;
		this.mnuTargetSelectAll.Enabled = hasTarget;
		this.tbCopyAllConvertedCode.Enabled = hasTarget;
		this.mnuCopyAllConvertedCodeViaMainMenu.Enabled = hasTarget;
		this.cmdCopyAll.Enabled = hasTarget;
		this.cmdClearTarget.Enabled = hasTarget;
		this.mnuTargetCopySelected.Enabled = hasTarget;
		this.mnuTargetClear.Enabled = hasTarget;
		this.mnuTargetFind.Enabled = hasTarget;
		this.mnuScrollOriginalCodeToSamePosition.Enabled = hasTarget;
		this.mnuScrollConvertedCodeToSamePosition.Enabled = hasTarget;
	}
	/// <summary>
	/// Pastes as Unicode text, so formatting held on the clipboard is not carried into the rich
	/// text box.
	/// </summary>
	private void textOriginalCode_Paste()
	{
		DataFormats.Format unicodeFormat = DataFormats.GetFormat(DataFormats.UnicodeText);
		txtSourceCode.Paste(unicodeFormat);
	}
	/// <summary>
	/// Searches the source pane when it has focus and otherwise the converted pane, then refreshes
	/// Find Again from the shared search text.
	/// </summary>
	private void FindCode()
	{
		if (txtSourceCode.Focused)
		{
			sourceFinder.Find(CodeSide.OriginalCode);
		}
		else
		{
			targetFinder.Find(CodeSide.ConvertedCode);
		}
		UpdateFindAgain();
	}

	/// <summary>
	/// Clears the source selection when the target pane gets focus, so Copy_Click, which prefers a
	/// source selection, copies from the target.
	/// </summary>
	private void TargetCode_Enter(object sender, EventArgs e)
	{
		txtSourceCode.SelectionLength = 0;
	}
	private void SourceConvert_Click(object sender, EventArgs e)
	{
		ConvertSnippet();
	}
	private void SourceInsertFile_Click(object sender, EventArgs e)
	{
		InsertFile();
	}
	/// <summary>
	/// Replaces both panes with the clipboard text and converts only if the paste produced any
	/// text.
	/// </summary>
	private void ConvertFromClipboard_Click(object sender, EventArgs e)
	{
		txtTargetCode.Clear();
		UpdateTargetCommands();
		txtSourceCode.Clear();
		textOriginalCode_Paste();

		if (txtSourceCode.Text.Length > 0)
		{
			ConvertSnippet();
		}
	}
	private void CancelConversion_Click(object sender, EventArgs e)
	{
		App.CancelConversion();
	}
	private void SourceCopyAll_Click(object sender, EventArgs e)
	{
		txtSourceCode.Focus();
		txtSourceCode.SelectAll();
		txtSourceCode.Copy();
	}
	private void SourceClear_Click(object sender, EventArgs e)
	{
		txtSourceCode.Clear();
		txtSourceCode.Focus();
	}
	private void SourceFind_Click(object sender, EventArgs e)
	{
		sourceFinder.Find(CodeSide.OriginalCode);
		UpdateFindAgain();
	}
	private void ScrollConvertedCode_Click(object sender, EventArgs e)
	{
		UI.ScrollToSamePosition(txtSourceCode, txtTargetCode);
	}
	private void SourceCut_Click(object sender, EventArgs e)
	{
		txtSourceCode.Cut();
	}
	private void SourceCopy_Click(object sender, EventArgs e)
	{
		txtSourceCode.Copy();
	}
	private void SourcePaste_Click(object sender, EventArgs e)
	{
		textOriginalCode_Paste();
	}
	private void SourceUndo_Click(object sender, EventArgs e)
	{
		txtSourceCode.Undo();
	}
	private void TargetCopyAll_Click(object sender, EventArgs e)
	{
		CopyAllConvertedCode();
	}
	private void TargetClear_Click(object sender, EventArgs e)
	{
		txtTargetCode.Clear();
		UpdateTargetCommands();
	}
	private void TargetCopySelected_Click(object sender, EventArgs e)
	{
		txtTargetCode.Copy();
	}
	private void TargetSave_Click(object sender, EventArgs e)
	{
		SaveOutput();
	}
	/// <summary>
	/// Passes an empty first argument along with both panes and the output layout flag.
	/// </summary>
	private void SaveOutput()
	{
		ConversionManager.SaveOutput("", OriginalCode, ConvertedCode, this.OutputWithoutSourceFiles);
	}
	private void TargetFind_Click(object sender, EventArgs e)
	{
		targetFinder.Find(CodeSide.ConvertedCode);
		UpdateFindAgain();
	}
	private void ScrollOriginalCode_Click(object sender, EventArgs e)
	{
		UI.ScrollToSamePosition(txtTargetCode, txtSourceCode);
	}
	/// <summary>
	/// Tooltips are suppressed once the source pane holds text.
	/// </summary>
	private void ToolTip_Popup(object sender, PopupEventArgs e)
	{
		if (txtSourceCode.Text.Length > 0)
		{
			e.Cancel = true;
		}
	}

	private void ExportOptions_Click(object sender, EventArgs e)
	{
		TorbeLio.ExportOptions();
	}

	private void ImportOptions_Click(object sender, EventArgs e)
	{
		TorbeLio.ImportOptions();
	}
	private void ResetOptions_Click(object sender, EventArgs e)
	{
		TorbeLio.BackupAndResetOptions();
	}
	/// <summary>
	/// A pending license agreement comes first; licensed editions then see the update dialog, and
	/// the Free Edition the what's new dialog.
	/// </summary>
	private void Updates_Click(object sender, EventArgs e)
	{
		if (App.IsLicenseAgreementPending)
		{
			using (frmLicenseAcceptance licenseAgreement = new frmLicenseAcceptance(false))
			{
				licenseAgreement.ShowDialog(this);
			}
		}
		else if (!App.IsFreeEdition)
		{
			using (frmUpdateAvailable updateAvailable = new frmUpdateAvailable())
			{
				updateAvailable.ShowDialog(this);
			}
		}
		else if (App.IsFreeEdition)
		{
			using (frmWhatsNew whatsNew = new frmWhatsNew())
			{
				whatsNew.ShowDialog(this);
			}
		}
	}
	/// <summary>
	/// Toolbar clicks are routed here and compared with each button, then sent to the same methods
	/// the menus use; a button with no branch, such as tbPurchase, is handled only by its own Click
	/// handler.
	/// </summary>
	private void ToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		if (e.ClickedItem == this.tbConvert)
		{
			Convert();
		}
		else if (e.ClickedItem == this.tbCancel)
		{
			App.CancelConversion();
		}
		else if (e.ClickedItem == this.tbCopyAllConvertedCode)
		{
			CopyAllConvertedCode();
		}
		else if (e.ClickedItem == this.tbHelp)
		{
			ShowHelpForCurrentTab();
		}
		else if (e.ClickedItem == this.tbClear)
		{
			ClearAll();
		}
		else if (e.ClickedItem == this.tbPaste)
		{
			textOriginalCode_Paste();
		}
		else if (e.ClickedItem == this.tbInsertFile)
		{
			InsertFile();
		}
		else if (e.ClickedItem == this.tbSave)
		{
			SaveOutput();
		}
		else if (e.ClickedItem == this.tbFind)
		{
			FindCode();
		}
		else if (e.ClickedItem == this.tbNewBuild)
		{
			// Follows the same order as Updates_Click, but licensed editions open the downloads
			// page instead of a dialog.
			if (App.IsLicenseAgreementPending)
			{
				using (frmLicenseAcceptance licenseAgreement = new frmLicenseAcceptance(false))
				{
					licenseAgreement.ShowDialog(this);
				}
			}
			else if (App.IsFreeEdition)
			{
				using (frmWhatsNew whatsNew = new frmWhatsNew())
				{
					whatsNew.ShowDialog(this);
				}
			}
			else
			{
				ElvaLin.ProductWebSite.OpenWebPage(ElvaLin.ProductWebSite.WebSitePageForDownloads);
			}
		}
	}
	private void Save_Click(object sender, EventArgs e)
	{
		SaveOutput();
	}
	private void Exit_Click(object sender, EventArgs e)
	{
		Close();
	}
	private void Cut_Click(object sender, EventArgs e)
	{
		txtSourceCode.Cut();
	}
	/// <summary>
	/// Copies the source selection if there is one, otherwise the target selection; with neither,
	/// the clipboard is left alone.
	/// </summary>
	private void Copy_Click(object sender, EventArgs e)
	{
		if (txtSourceCode.SelectionLength > 0)
		{
			txtSourceCode.Copy();
		}
		else if (txtTargetCode.SelectionLength > 0)
		{
			txtTargetCode.Copy();
		}
	}
	private void Paste_Click(object sender, EventArgs e)
	{
		textOriginalCode_Paste();
	}
	private void Undo_Click(object sender, EventArgs e)
	{
		txtSourceCode.Undo();
	}
	private void Clear_Click(object sender, EventArgs e)
	{
		ClearAll();
	}
	private void CopyAllConvertedCode_Click(object sender, EventArgs e)
	{
		CopyAllConvertedCode();
	}
	private void InsertFile_Click(object sender, EventArgs e)
	{
		InsertFile();
	}
	private void Find_Click(object sender, EventArgs e)
	{
		FindCode();
	}
	/// <summary>
	/// Repeats the last search only in the pane that has focus; when neither pane has focus,
	/// nothing happens.
	/// </summary>
	private void FindAgain_Click(object sender, EventArgs e)
	{
		if (CodeFinder.HasSearchText)
		{
			if (txtSourceCode.Focused)
			{
				sourceFinder.FindAgain();
			}
			else if (txtTargetCode.Focused)
			{
				targetFinder.FindAgain();
			}
		}
	}
	private void ConvertProject_Click(object sender, EventArgs e)
	{
		if (App.IsConverting)
		{
			return;
		}
	}
	private void ConvertFolder_Click(object sender, EventArgs e)
	{
		if (App.IsConverting)
		{
			return;
		}
		ConversionManager.Convert(FolderSource, TargetFolder, false, false);
	}

	private void ConvertSnippet_Click(object sender, EventArgs e)
	{
		ConvertSnippet();
	}
	private void HelpContents_Click(object sender, EventArgs e)
	{
		App.ShowHelp("");
	}
	private void About_Click(object sender, EventArgs e)
	{
		using (frmAbout about = new frmAbout(true))
		{
			about.ShowDialog(this);
		}
	}
	private void QuickFolderConvert_Click(object sender, EventArgs e)
	{
	}
	/// <summary>
	/// Rebuilds Convert Group from the stored group names, each wired to ConversionGroupItem_Click;
	/// the menu is enabled only when there is at least one name.
	/// </summary>
	public void RefreshConversionGroups()
	{
		if (App.SupportsProjects)
		{
			bool hasGroups = false;
			this.mnuConvertGroup.DropDownItems.Clear();
			List<string> groups = TorbeLio.ConversionGroups;
			for (int index = 0; index < groups.Count; index++)
			{
				this.mnuConvertGroup.DropDownItems.Add(groups[index], null, new EventHandler(ConversionGroupItem_Click));
				hasGroups = true;
			}
			this.mnuConvertGroup.Enabled = hasGroups;
		}
	}
	private void WebSite_Click(object sender, EventArgs e)
	{
		ElvaLin.ProductWebSite.OpenWebPage(ElvaLin.ProductWebSite.WebSiteRoot);
	}
	private void ContactSupport_Click(object sender, EventArgs e)
	{
		Process.Start(new ProcessStartInfo(ElvaLin.ProductWebSite.WebSitePageForInvestorRelations) { UseShellExecute = true });
	}
	private void PurchaseButton_Click(object sender, EventArgs e)
	{
		ElvaLin.ProductWebSite.OpenWebPage(ElvaLin.ProductWebSite.WebSitePageForOrder);
	}
	private void Purchase_Click(object sender, EventArgs e)
	{
		ElvaLin.ProductWebSite.OpenWebPage(ElvaLin.ProductWebSite.WebSitePageForOrder);
	}
	[DebuggerHidden]
	private void UnlockPremiumEdition_Click(object sender, EventArgs e)
	{
		using (frmUnlock unlock = new frmUnlock())
		{
			if (unlock.ShowDialog(this) == DialogResult.OK)
			{
				ActivatePremiumEdition();
			}
		}
	}
	/// <summary>
	/// Purchase and unlock controls are visible only in the Free Edition, so unlocking hides them
	/// at once.
	/// </summary>
	private void UpdateEditionControls()
	{
		this.tbPurchase.Visible = App.IsFreeEdition;
		this.mnuPurchase.Visible = App.IsFreeEdition;
		this.mnuUnlockPremiumEdition.Visible = App.IsFreeEdition;
	}
	/// <summary>
	/// Recomputed whenever the splitter is dragged; AdjustLayout scales this ratio on later
	/// resizes.
	/// </summary>
	private void splitter1_SplitterMoved(object sender, SplitterEventArgs e)
	{
		sourcePaneWidthRatio = (double) txtSourceCode.Width / tabSnippet.ClientSize.Width;
	}
	/// <summary>
	/// Tracks the window state and normal bounds for OnFormClosing; layout follows only after
	/// OnShown has set loadComplete.
	/// </summary>
	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);
		if (WindowState != FormWindowState.Minimized)
		{
			this.lastWindowState = WindowState;
		}
		if (WindowState == FormWindowState.Normal)
		{
			this.normalLeft = this.Left;
			this.normalTop = this.Top;
			this.normalWidth = this.Width;
			this.normalHeight = this.Height;
		}
		if (loadComplete)
		{
			AdjustLayout();
			this.Invalidate();
		}
	}

	/// <summary>
	/// On the folder tab the history columns are resized. On the first snippet display the stored
	/// pane width is used, falling back to the current width, and the ratio is derived from the
	/// result; later calls scale the ratio, so 0.475 times a client width of 1000 gives 475 before
	/// clamping.
	/// </summary>
	private void AdjustLayout()
	{
		if (!UI.CommandLineMode && this.WindowState != FormWindowState.Minimized)
		{
			if (tabMain.SelectedIndex == (int)TabType.Aggregate)
			{
				if (historyColumnResizer != null)
				{
					historyColumnResizer.Resize();
				}
			}
			else if (tabMain.SelectedIndex == (int)TabType.Snippet)
			{
				int sourcePaneWidth;
				if (snippetTabDisplayed)
				{
					sourcePaneWidth = (int)(sourcePaneWidthRatio * tabSnippet.ClientSize.Width);
				}
				else
				{
					sourcePaneWidth = TorbeLio.GetInt(SourcePaneWidthSetting, txtSourceCode.Width);
				}

				SetSourcePaneWidth(sourcePaneWidth);

				if (!snippetTabDisplayed)
				{
					snippetTabDisplayed = true;
					sourcePaneWidthRatio = (double) txtSourceCode.Width / tabSnippet.ClientSize.Width;
				}
			}
		}
	}

	/// <summary>
	/// Clears both flags, sets the one matching the selected text, saves both, then refreshes the
	/// output and OutputSettings. The .h and .cpp item sets neither flag.
	/// </summary>
	private void outputStructure_SelectedIndexChanged(object sender, EventArgs e)
	{
		outputPreferences.SetOutputHeaderFilesOnly(false);
		outputPreferences.SetOutputModuleInterfaceUnits(false);
		if (cboOutputStructure.SelectedItem.ToString() == ConversionPreferences.HeaderFilesOnlyItem)
		{
			outputPreferences.SetOutputHeaderFilesOnly(true);
		}
		else if (cboOutputStructure.SelectedItem.ToString() == ConversionPreferences.ModuleInterfaceUnitsItem)
		{
			outputPreferences.SetOutputModuleInterfaceUnits(true);
		}
		TorbeLio.SetBool(ConversionPreferences.HeaderFilesOnlySettingKey, outputPreferences.OutputHeaderFilesOnly);
		TorbeLio.SetBool(ConversionPreferences.ModuleInterfaceUnitsSettingKey, outputPreferences.OutputModuleInterfaceUnits);

		ConversionManager.RefreshOutput();
		JavaToCPlusConverter.OutputSettings.Update();
	}

	/// <summary>
	/// Both path setters act only in VB/C# editions; other editions keep the launch path and link
	/// text unchanged.
	/// </summary>
	public void ClearLaunchConvertedFilesPath()
	{
		if (App.IsVBToCSharp || App.IsCSharpToVB)
		{
			launchConvertedFilesPath = "";
		}
	}
	public void SetLaunchConvertedFilesPath(string path, string linkText)
	{
		if (App.IsVBToCSharp || App.IsCSharpToVB)
		{
			launchConvertedFilesPath = path;
			linkLaunchConvertedProject.Text = linkText;
		}
	}
	public void SetConvertedFolderPath(string path)
	{
		convertedFolderPath = path;
	}
	private void SourceFont_Click(object sender, EventArgs e)
	{
		setting_fontInput();
	}

	/// <summary>
	/// A font is applied and stored only when the dialog returns one that differs from the current
	/// font; a null result changes nothing.
	/// </summary>
	private void setting_fontInput()
	{
		System.Drawing.Font inputFont = UI.SelectFont(txtSourceCode.Font, this);
		if (inputFont != null && (inputFont != txtSourceCode.Font))
		{
			txtSourceCode.Font = inputFont;
			UI.SaveSnippetSourceFont(inputFont);
		}
	}
	private void TargetFont_Click(object sender, EventArgs e)
	{
		setting_fontOutput();
	}
	/// <summary>
	/// The target pane is recolored after a font change so that the output keeps its syntax colors.
	/// </summary>
	private void setting_fontOutput()
	{
		System.Drawing.Font font = UI.SelectFont(txtTargetCode.Font, this);
		if (font != null && (font != txtTargetCode.Font))
		{
			txtTargetCode.Font = font;
			UI.SaveSnippetTargetFont(font);
			if (txtTargetCode.Text.Length > 0)
			{
				ShowColoredCode(txtTargetCode.Text);
			}
		}
	}
	/// <summary>
	/// Colors the target language's keywords and comments over the whole text, matching case only
	/// when App.TargetIsCaseSensitive is set.
	/// </summary>
	private void ShowColoredCode(string code)
	{
		OutputColor.Colorize(txtTargetCode, code, SyntaxColors.KeywordColor, SyntaxColors.CommentColor, App.TargetKeywords, App.TargetIsCaseSensitive);
	}
	private void SourceSelectAll_Click(object sender, EventArgs e)
	{
		txtSourceCode.SelectAll();
	}
	private void TargetSelectAll_Click(object sender, EventArgs e)
	{
		txtTargetCode.SelectAll();
	}

	/// <summary>
	/// Switches to the full edition in memory: the purchase controls are hidden and the title loses
	/// its Free Edition suffix.
	/// </summary>
	[DebuggerHidden]
	public void UnlockEdition()
	{
		App.IsFreeEdition = false;
		UpdateEditionControls();
		SetTitle();
	}
	/// <summary>
	/// Performs the same three steps as UnlockEdition.
	/// </summary>
	[DebuggerHidden]
	public void ActivatePremiumEdition()
	{
		App.IsFreeEdition = false;
		UpdateEditionControls();
		SetTitle();
	}
	private void LicenseAgreement_Click(object sender, EventArgs e)
	{
		using (frmLicenseAgreement licenseAgreement = new frmLicenseAgreement(true))
		{
			licenseAgreement.ShowDialog(this);
		}
	}
	private void InsertFileButton_Click(object sender, EventArgs e)
	{
		InsertFile();
	}
	private void ConvertSnippetButton_Click(object sender, EventArgs e)
	{
		ConvertSnippet();
	}
	private void SaveSnippetButton_Click(object sender, EventArgs e)
	{
		SaveOutput();
	}
	private void CopyAllButton_Click(object sender, EventArgs e)
	{
		CopyAllConvertedCode();
	}
	private void ClearSourceButton_Click(object sender, EventArgs e)
	{
		txtSourceCode.Clear();
		txtSourceCode.Focus();
	}
	private void ClearTargetButton_Click(object sender, EventArgs e)
	{
		txtTargetCode.Clear();
		UpdateTargetCommands();
	}
	private void SourceCode_TextChanged(object sender, EventArgs e)
	{
		UpdateSourceCommands();
	}
	/// <summary>
	/// Accepts exactly one dropped file: it is read into the source pane, its folder is remembered,
	/// and it is converted with its name and folder. A single path that is not an existing file is
	/// ignored, and dropping several files shows an error.
	/// </summary>
	private void SourceCode_DragDrop(object sender, DragEventArgs e)
	{
		if (App.IsConverting)
		{
			return;
		}
		string[] droppedFiles = (string[]) e.Data.GetData(DataFormats.FileDrop, false);
		if (droppedFiles.Length == 1)
		{
			string fullFilename = System.IO.Path.GetFullPath(droppedFiles[0]).ToString();
			if (File.Exists(fullFilename))
			{
				string fileContent;
				FileUtility.ReadFile(fullFilename, out fileContent);
				txtSourceCode.Text = fileContent;
				string path = System.IO.Path.GetDirectoryName(fullFilename);
				string filename = System.IO.Path.GetFileName(fullFilename);
				UserSettings.SnippetDirectory = path;
				Conversion.ConvertSnippet(filename, path, true);
			}
		}
		else
		{
			UI.ShowError("Drag only single files at a time.");
		}
	}
	/// <summary>
	/// Offers the copy cursor for file drags only; during a conversion the effect is left unset.
	/// </summary>
	private void SourceCode_DragEnter(object sender, DragEventArgs e)
	{
		if (App.IsConverting)
		{
			return;
		}
		if (e.Data.GetDataPresent(DataFormats.FileDrop))
		{
			e.Effect = DragDropEffects.Copy;
		}
		else
		{
			e.Effect = DragDropEffects.None;
		}
	}
	public NotifyIcon TrayIcon
	{
		get
		{
			return notifyIcon;
		}
	}
	private void Copyrights_Click(object sender, EventArgs e)
	{
	}

	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.TabControl tabMain;
	private System.Windows.Forms.TabPage tabAggregate;
	private System.Windows.Forms.TabPage tabSnippet;
	private System.Windows.Forms.LinkLabel linkViewTargetFolder;
	private System.Windows.Forms.LinkLabel linkConversionMessages;
	private System.Windows.Forms.LinkLabel linkCompare;
	private System.Windows.Forms.LinkLabel linkLaunchConvertedProject;
	private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
	private System.Windows.Forms.ToolStripMenuItem mnuLaunchProject;
	private System.Windows.Forms.ToolStripMenuItem mnuViewDestinationFolder;
	private System.Windows.Forms.ToolStripMenuItem mnuCompareConvertedCodeToOriginalCode;
	private System.Windows.Forms.ToolStripMenuItem mnuConversionMessages;
	private System.Windows.Forms.ToolStripMenuItem mnuDeleteFromList;
	private System.Windows.Forms.ToolStripMenuItem mnuClearEntireList;
	private System.Windows.Forms.Label lblConversionHistory;
	private System.Windows.Forms.ListView lsvHistory;
	private System.Windows.Forms.ColumnHeader colOriginalSource;
	private System.Windows.Forms.ColumnHeader colResults;
	private System.Windows.Forms.ColumnHeader colDateConverted;
	private System.Windows.Forms.ColumnHeader colOriginalMessages;
	private System.Windows.Forms.RadioButton optConvertFolderFiles;
	private System.Windows.Forms.RadioButton optConvertProject;
	private System.Windows.Forms.TextBox txtProjectSource;
	private System.Windows.Forms.Button cmdProjectBrowse;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Label lblPass;
	private System.Windows.Forms.Button cmdConvert;
	private System.Windows.Forms.TextBox txtFolderSource;
	private System.Windows.Forms.TextBox txtTarget;
	private System.Windows.Forms.Label lblFile;
	private System.Windows.Forms.Label lblProgress;
	private System.Windows.Forms.Button cmdTargetBrowse;
	private System.Windows.Forms.ProgressBar prgProgress;
	private System.Windows.Forms.Label lblSource;
	private System.Windows.Forms.Label lblTarget;
	private System.Windows.Forms.ToolTip toolTip1;
	private System.Windows.Forms.ContextMenuStrip ctxSourceRightClickMenu;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceConvert;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceInsertFile;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceConvertFromClipboard;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
	private System.Windows.Forms.ToolStripMenuItem mnuCancelConversion;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceCopyAll;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceClear;
	private System.Windows.Forms.ToolStripSeparator mnuSeparatorBeforeSamples;
	private System.Windows.Forms.ToolStripMenuItem mnuSamples;
	private System.Windows.Forms.ToolStripMenuItem mnuSamplesHidden;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceFind;
	private System.Windows.Forms.ToolStripMenuItem mnuScrollConvertedCodeToSamePosition;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceCut;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceCopy;
	private System.Windows.Forms.ToolStripMenuItem mnuSourcePaste;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceUndo;
	private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetCopyAll;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetClear;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetCopySelected;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetSave;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetFind;
	private System.Windows.Forms.ToolStripMenuItem mnuScrollOriginalCodeToSamePosition;
	private System.Windows.Forms.MenuStrip menuStrip1;
	private System.Windows.Forms.ToolStripMenuItem mnuFileHeader;
	private System.Windows.Forms.ToolStripMenuItem mnuSave;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
	private System.Windows.Forms.ToolStripMenuItem mnuExit;
	private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
	private System.Windows.Forms.ToolStripMenuItem mnuCut;
	private System.Windows.Forms.ToolStripMenuItem mnuCopy;
	private System.Windows.Forms.ToolStripMenuItem mnuPaste;
	private System.Windows.Forms.ToolStripMenuItem mnuUndo;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
	private System.Windows.Forms.ToolStripMenuItem mnuClear;
	private System.Windows.Forms.ToolStripMenuItem mnuCopyAllConvertedCodeViaMainMenu;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
	private System.Windows.Forms.ToolStripMenuItem mnuInsertFile;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
	private System.Windows.Forms.ToolStripMenuItem mnuFind;
	private System.Windows.Forms.ToolStripMenuItem mnuFindAgain;
	private System.Windows.Forms.ToolStripMenuItem mnuOptionsHeader;
	private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertProject;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertFolder;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertSnippet;
	private System.Windows.Forms.ToolStripMenuItem mnuQuickFolderConvert;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertGroup;
	private System.Windows.Forms.ToolStripMenuItem mnuTests;
	private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem mnuHelpContents;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
	private System.Windows.Forms.ToolStripMenuItem mnuUpdates;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
	private System.Windows.Forms.ToolStripMenuItem mnuWebSite;
	private System.Windows.Forms.ToolStripMenuItem mnuContactSupport;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
	private System.Windows.Forms.ToolStripMenuItem mnuAbout;
	private System.Windows.Forms.ToolStrip toolStrip1;
	private System.Windows.Forms.ToolStripButton tbConvert;
	private System.Windows.Forms.ToolStripButton tbCancel;
	private System.Windows.Forms.ToolStripButton tbPaste;
	private System.Windows.Forms.ToolStripButton tbInsertFile;
	private System.Windows.Forms.ToolStripButton tbCopyAllConvertedCode;
	private System.Windows.Forms.ToolStripButton tbClear;
	private System.Windows.Forms.ToolStripButton tbSave;
	private System.Windows.Forms.ToolStripButton tbFind;
	private System.Windows.Forms.ToolStripDropDownButton tbOptionsDropDown;
	private System.Windows.Forms.ToolStripButton tbHelp;
	private System.Windows.Forms.ToolStripButton tbNewBuild;
	private System.Windows.Forms.ToolStripSeparator tbSeparator2;
	private System.Windows.Forms.ToolStripLabel tbOutputLabel;
	private System.Windows.Forms.ToolStripComboBox cboOutputStructure;
	private System.Windows.Forms.ToolStripButton tbPurchase;
	private System.Windows.Forms.ToolStripMenuItem mnuUnlockPremiumEdition;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceFont;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetFont;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceSelectAll;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetSelectAll;
	private System.Windows.Forms.ToolStripMenuItem mnuLicenseAgreement;
	private System.Windows.Forms.Panel panSnippet;
	private System.Windows.Forms.Button cmdInsertFile;
	private System.Windows.Forms.Button cmdSaveSnippet;
	private System.Windows.Forms.Button cmdConvertSnippet;
	private System.Windows.Forms.RichTextBox txtTargetCode;
	private System.Windows.Forms.Splitter splitter1;
	private System.Windows.Forms.RichTextBox txtSourceCode;
	private System.Windows.Forms.Button cmdCopyAll;
	private System.Windows.Forms.Button cmdClearSource;
	private System.Windows.Forms.ToolStripMenuItem mnuRepeatConversion;
	private System.Windows.Forms.ToolStripMenuItem mnuPurchase;
	private System.Windows.Forms.Button cmdClearTarget;
	private System.Windows.Forms.ToolStripMenuItem mnuExportOptions;
	private System.Windows.Forms.ToolStripMenuItem mnuImportOptions;
	private System.Windows.Forms.Button cmdFolderBrowse;
	private System.Windows.Forms.ToolStripMenuItem mnuBackupAndResetOptionsToDefault;
	private System.Windows.Forms.NotifyIcon notifyIcon;
	private System.Windows.Forms.ToolStripMenuItem mnuCopyrights;

	/// <summary>
	/// components holds the designer's context menus, tooltip and tray icon, which are disposed
	/// together with the form.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	/// <summary>
	/// Creates every control. The order in which pages are added to tabMain fixes the TabType
	/// indices, and splitter1 uses MinimumPaneWidth for both of its minimums.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
		this.tabMain = new System.Windows.Forms.TabControl();
		this.tabAggregate = new System.Windows.Forms.TabPage();
		this.optConvertFolderFiles = new System.Windows.Forms.RadioButton();
		this.optConvertProject = new System.Windows.Forms.RadioButton();
		this.txtProjectSource = new System.Windows.Forms.TextBox();
		this.cmdProjectBrowse = new System.Windows.Forms.Button();
		this.cmdCancel = new System.Windows.Forms.Button();
		this.lblPass = new System.Windows.Forms.Label();
		this.cmdConvert = new System.Windows.Forms.Button();
		this.txtFolderSource = new System.Windows.Forms.TextBox();
		this.txtTarget = new System.Windows.Forms.TextBox();
		this.lblFile = new System.Windows.Forms.Label();
		this.lblProgress = new System.Windows.Forms.Label();
		this.cmdTargetBrowse = new System.Windows.Forms.Button();
		this.cmdFolderBrowse = new System.Windows.Forms.Button();
		this.prgProgress = new System.Windows.Forms.ProgressBar();
		this.lblSource = new System.Windows.Forms.Label();
		this.lblTarget = new System.Windows.Forms.Label();
		this.lblConversionHistory = new System.Windows.Forms.Label();
		this.lsvHistory = new System.Windows.Forms.ListView();
		this.colOriginalSource = new System.Windows.Forms.ColumnHeader();
		this.colResults = new System.Windows.Forms.ColumnHeader();
		this.colDateConverted = new System.Windows.Forms.ColumnHeader();
		this.colOriginalMessages = new System.Windows.Forms.ColumnHeader();
		this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.mnuLaunchProject = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuViewDestinationFolder = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuRepeatConversion = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuCompareConvertedCodeToOriginalCode = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuConversionMessages = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuDeleteFromList = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuClearEntireList = new System.Windows.Forms.ToolStripMenuItem();
		this.linkLaunchConvertedProject = new System.Windows.Forms.LinkLabel();
		this.linkCompare = new System.Windows.Forms.LinkLabel();
		this.linkConversionMessages = new System.Windows.Forms.LinkLabel();
		this.linkViewTargetFolder = new System.Windows.Forms.LinkLabel();
		this.tabSnippet = new System.Windows.Forms.TabPage();
		this.cmdClearTarget = new System.Windows.Forms.Button();
		this.cmdClearSource = new System.Windows.Forms.Button();
		this.cmdCopyAll = new System.Windows.Forms.Button();
		this.cmdInsertFile = new System.Windows.Forms.Button();
		this.cmdSaveSnippet = new System.Windows.Forms.Button();
		this.cmdConvertSnippet = new System.Windows.Forms.Button();
		this.panSnippet = new System.Windows.Forms.Panel();
		this.txtTargetCode = new System.Windows.Forms.RichTextBox();
		this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.mnuTargetSelectAll = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuTargetCopyAll = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuTargetClear = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuTargetCopySelected = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuTargetSave = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuTargetFont = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuTargetFind = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuScrollOriginalCodeToSamePosition = new System.Windows.Forms.ToolStripMenuItem();
		this.splitter1 = new System.Windows.Forms.Splitter();
		this.txtSourceCode = new System.Windows.Forms.RichTextBox();
		this.ctxSourceRightClickMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.mnuSourceConvert = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSourceInsertFile = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSourceConvertFromClipboard = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuCancelConversion = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuSourceSelectAll = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSourceCopyAll = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSourceClear = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSeparatorBeforeSamples = new System.Windows.Forms.ToolStripSeparator();
		this.mnuSamples = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSamplesHidden = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuSourceFind = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuScrollConvertedCodeToSamePosition = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuSourceFont = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuSourceCut = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSourceCopy = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSourcePaste = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSourceUndo = new System.Windows.Forms.ToolStripMenuItem();
		this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
		this.menuStrip1 = new System.Windows.Forms.MenuStrip();
		this.mnuFileHeader = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuExportOptions = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuImportOptions = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuBackupAndResetOptionsToDefault = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuCut = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuCopy = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuPaste = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuUndo = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuClear = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuCopyAllConvertedCodeViaMainMenu = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuInsertFile = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuFind = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuFindAgain = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuOptionsHeader = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuConvertProject = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuConvertFolder = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuConvertSnippet = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuQuickFolderConvert = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuConvertGroup = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuTests = new System.Windows.Forms.ToolStripMenuItem();
		this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuHelpContents = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuPurchase = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuUnlockPremiumEdition = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuUpdates = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuLicenseAgreement = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuWebSite = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuContactSupport = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuCopyrights = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStrip1 = new System.Windows.Forms.ToolStrip();
		this.tbConvert = new System.Windows.Forms.ToolStripButton();
		this.tbCancel = new System.Windows.Forms.ToolStripButton();
		this.tbPaste = new System.Windows.Forms.ToolStripButton();
		this.tbInsertFile = new System.Windows.Forms.ToolStripButton();
		this.tbCopyAllConvertedCode = new System.Windows.Forms.ToolStripButton();
		this.tbClear = new System.Windows.Forms.ToolStripButton();
		this.tbSave = new System.Windows.Forms.ToolStripButton();
		this.tbFind = new System.Windows.Forms.ToolStripButton();
		this.tbOptionsDropDown = new System.Windows.Forms.ToolStripDropDownButton();
		this.tbHelp = new System.Windows.Forms.ToolStripButton();
		this.tbNewBuild = new System.Windows.Forms.ToolStripButton();
		this.tbSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		this.tbOutputLabel = new System.Windows.Forms.ToolStripLabel();
		this.cboOutputStructure = new System.Windows.Forms.ToolStripComboBox();
		this.tbPurchase = new System.Windows.Forms.ToolStripButton();
		this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
		this.tabMain.SuspendLayout();
		this.tabAggregate.SuspendLayout();
		this.contextMenuStrip1.SuspendLayout();
		this.tabSnippet.SuspendLayout();
		this.panSnippet.SuspendLayout();
		this.contextMenuStrip2.SuspendLayout();
		this.ctxSourceRightClickMenu.SuspendLayout();
		this.menuStrip1.SuspendLayout();
		this.toolStrip1.SuspendLayout();
		this.SuspendLayout();
		// 
		// tabMain
		// 
		this.tabMain.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.tabMain.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
		this.tabMain.Controls.Add(this.tabAggregate);
		this.tabMain.Controls.Add(this.tabSnippet);
		this.tabMain.Location = new System.Drawing.Point(12, 70);
		this.tabMain.Name = "tabMain";
		this.tabMain.SelectedIndex = 0;
		this.tabMain.Size = new System.Drawing.Size(904, 494);
		this.tabMain.TabIndex = 0;
		this.tabMain.SelectedIndexChanged += new System.EventHandler(this.TabMain_SelectedIndexChanged);
		// 
		// tabAggregate
		// 
		this.tabAggregate.BackColor = System.Drawing.SystemColors.Window;
		this.tabAggregate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabAggregate.Controls.Add(this.optConvertFolderFiles);
		this.tabAggregate.Controls.Add(this.optConvertProject);
		this.tabAggregate.Controls.Add(this.txtProjectSource);
		this.tabAggregate.Controls.Add(this.cmdProjectBrowse);
		this.tabAggregate.Controls.Add(this.cmdCancel);
		this.tabAggregate.Controls.Add(this.lblPass);
		this.tabAggregate.Controls.Add(this.cmdConvert);
		this.tabAggregate.Controls.Add(this.txtFolderSource);
		this.tabAggregate.Controls.Add(this.txtTarget);
		this.tabAggregate.Controls.Add(this.lblFile);
		this.tabAggregate.Controls.Add(this.lblProgress);
		this.tabAggregate.Controls.Add(this.cmdTargetBrowse);
		this.tabAggregate.Controls.Add(this.cmdFolderBrowse);
		this.tabAggregate.Controls.Add(this.prgProgress);
		this.tabAggregate.Controls.Add(this.lblSource);
		this.tabAggregate.Controls.Add(this.lblTarget);
		this.tabAggregate.Controls.Add(this.lblConversionHistory);
		this.tabAggregate.Controls.Add(this.lsvHistory);
		this.tabAggregate.Controls.Add(this.linkLaunchConvertedProject);
		this.tabAggregate.Controls.Add(this.linkCompare);
		this.tabAggregate.Controls.Add(this.linkConversionMessages);
		this.tabAggregate.Controls.Add(this.linkViewTargetFolder);
		this.tabAggregate.Location = new System.Drawing.Point(4, 28);
		this.tabAggregate.Name = "tabAggregate";
		this.tabAggregate.Size = new System.Drawing.Size(896, 462);
		this.tabAggregate.TabIndex = 0;
		this.tabAggregate.Text = "Project && Folder Converter";
		// 
		// optConvertFolderFiles
		// 
		this.optConvertFolderFiles.Location = new System.Drawing.Point(12, 46);
		this.optConvertFolderFiles.Name = "optConvertFolderFiles";
		this.optConvertFolderFiles.Size = new System.Drawing.Size(167, 24);
		this.optConvertFolderFiles.TabIndex = 3;
		this.optConvertFolderFiles.Text = "Folder:";
		this.optConvertFolderFiles.UseVisualStyleBackColor = true;
		// 
		// optConvertProject
		// 
		this.optConvertProject.Checked = true;
		this.optConvertProject.Location = new System.Drawing.Point(12, 12);
		this.optConvertProject.Name = "optConvertProject";
		this.optConvertProject.Size = new System.Drawing.Size(167, 24);
		this.optConvertProject.TabIndex = 0;
		this.optConvertProject.TabStop = true;
		this.optConvertProject.Text = "Project or solution:";
		this.optConvertProject.UseVisualStyleBackColor = true;
		// 
		// txtProjectSource
		// 
		this.txtProjectSource.Anchor = (System.Windows.Forms.AnchorStyles.Top | ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.txtProjectSource.Location = new System.Drawing.Point(185, 12);
		this.txtProjectSource.Name = "txtProjectSource";
		this.txtProjectSource.Size = new System.Drawing.Size(601, 22);
		this.txtProjectSource.TabIndex = 1;
		// 
		// cmdProjectBrowse
		// 
		this.cmdProjectBrowse.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.cmdProjectBrowse.BackColor = System.Drawing.SystemColors.Control;
		this.cmdProjectBrowse.Location = new System.Drawing.Point(794, 10);
		this.cmdProjectBrowse.Name = "cmdProjectBrowse";
		this.cmdProjectBrowse.Size = new System.Drawing.Size(90, 32);
		this.cmdProjectBrowse.TabIndex = 2;
		this.cmdProjectBrowse.Text = "&Browse...";
		this.toolTip1.SetToolTip(this.cmdProjectBrowse, "Search for a project or solution");
		this.cmdProjectBrowse.UseVisualStyleBackColor = true;
		// 
		// cmdCancel
		// 
		this.cmdCancel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
		this.cmdCancel.Location = new System.Drawing.Point(794, 146);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(90, 32);
		this.cmdCancel.TabIndex = 15;
		this.cmdCancel.Text = "Cancel";
		this.toolTip1.SetToolTip(this.cmdCancel, "Cancel the current conversion");
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Visible = false;
		this.cmdCancel.Click += new System.EventHandler(this.Cancel_Click);
		// 
		// lblPass
		// 
		this.lblPass.Location = new System.Drawing.Point(12, 151);
		this.lblPass.Name = "lblPass";
		this.lblPass.Size = new System.Drawing.Size(122, 20);
		this.lblPass.TabIndex = 13;
		// 
		// cmdConvert
		// 
		this.cmdConvert.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.cmdConvert.BackColor = System.Drawing.SystemColors.Control;
		this.cmdConvert.Location = new System.Drawing.Point(794, 112);
		this.cmdConvert.Name = "cmdConvert";
		this.cmdConvert.Size = new System.Drawing.Size(90, 32);
		this.cmdConvert.TabIndex = 12;
		this.cmdConvert.Text = "Con&vert";
		this.cmdConvert.UseVisualStyleBackColor = true;
		this.cmdConvert.Click += new System.EventHandler(this.Convert_Click);
		// 
		// txtFolderSource
		// 
		this.txtFolderSource.Anchor = (System.Windows.Forms.AnchorStyles.Top | ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.txtFolderSource.Location = new System.Drawing.Point(185, 46);
		this.txtFolderSource.Name = "txtFolderSource";
		this.txtFolderSource.Size = new System.Drawing.Size(601, 22);
		this.txtFolderSource.TabIndex = 5;
		// 
		// txtTarget
		// 
		this.txtTarget.Anchor = (System.Windows.Forms.AnchorStyles.Top | ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.txtTarget.Location = new System.Drawing.Point(185, 80);
		this.txtTarget.Name = "txtTarget";
		this.txtTarget.Size = new System.Drawing.Size(601, 22);
		this.txtTarget.TabIndex = 8;
		this.txtTarget.DoubleClick += new System.EventHandler(this.Target_DoubleClick);
		// 
		// lblFile
		// 
		this.lblFile.Anchor = (System.Windows.Forms.AnchorStyles.Top | ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.lblFile.Location = new System.Drawing.Point(140, 151);
		this.lblFile.Name = "lblFile";
		this.lblFile.Size = new System.Drawing.Size(646, 20);
		this.lblFile.TabIndex = 14;
		this.lblFile.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// lblProgress
		// 
		this.lblProgress.Location = new System.Drawing.Point(12, 116);
		this.lblProgress.Name = "lblProgress";
		this.lblProgress.Size = new System.Drawing.Size(169, 20);
		this.lblProgress.TabIndex = 10;
		this.lblProgress.Text = "Progress:";
		// 
		// cmdTargetBrowse
		// 
		this.cmdTargetBrowse.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.cmdTargetBrowse.BackColor = System.Drawing.SystemColors.Control;
		this.cmdTargetBrowse.Location = new System.Drawing.Point(794, 78);
		this.cmdTargetBrowse.Name = "cmdTargetBrowse";
		this.cmdTargetBrowse.Size = new System.Drawing.Size(90, 32);
		this.cmdTargetBrowse.TabIndex = 9;
		this.cmdTargetBrowse.Text = "B&rowse...";
		this.toolTip1.SetToolTip(this.cmdTargetBrowse, "Search for an output folder");
		this.cmdTargetBrowse.UseVisualStyleBackColor = true;
		this.cmdTargetBrowse.Click += new System.EventHandler(this.TargetBrowse_Click);
		// 
		// cmdFolderBrowse
		// 
		this.cmdFolderBrowse.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.cmdFolderBrowse.BackColor = System.Drawing.SystemColors.Control;
		this.cmdFolderBrowse.Location = new System.Drawing.Point(794, 44);
		this.cmdFolderBrowse.Name = "cmdFolderBrowse";
		this.cmdFolderBrowse.Size = new System.Drawing.Size(90, 32);
		this.cmdFolderBrowse.TabIndex = 6;
		this.cmdFolderBrowse.Text = "&Browse...";
		this.toolTip1.SetToolTip(this.cmdFolderBrowse, "Search for a folder to convert");
		this.cmdFolderBrowse.UseVisualStyleBackColor = true;
		this.cmdFolderBrowse.Click += new System.EventHandler(this.FolderBrowse_Click);
		// 
		// prgProgress
		// 
		this.prgProgress.Anchor = (System.Windows.Forms.AnchorStyles.Top | ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.prgProgress.Location = new System.Drawing.Point(185, 114);
		this.prgProgress.Name = "prgProgress";
		this.prgProgress.Size = new System.Drawing.Size(601, 27);
		this.prgProgress.TabIndex = 11;
		// 
		// lblSource
		// 
		this.lblSource.Location = new System.Drawing.Point(12, 48);
		this.lblSource.Name = "lblSource";
		this.lblSource.Size = new System.Drawing.Size(169, 20);
		this.lblSource.TabIndex = 4;
		this.lblSource.Text = "<source>";
		// 
		// lblTarget
		// 
		this.lblTarget.Location = new System.Drawing.Point(12, 82);
		this.lblTarget.Name = "lblTarget";
		this.lblTarget.Size = new System.Drawing.Size(169, 20);
		this.lblTarget.TabIndex = 7;
		this.lblTarget.Text = "<target>";
		// 
		// lblConversionHistory
		// 
		this.lblConversionHistory.ForeColor = System.Drawing.SystemColors.ControlText;
		this.lblConversionHistory.Location = new System.Drawing.Point(12, 213);
		this.lblConversionHistory.Name = "lblConversionHistory";
		this.lblConversionHistory.Size = new System.Drawing.Size(203, 20);
		this.lblConversionHistory.TabIndex = 20;
		this.lblConversionHistory.Text = "Conversion history:";
		// 
		// lsvHistory
		// 
		this.lsvHistory.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
		this.lsvHistory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colOriginalSource,
			this.colResults,
			this.colDateConverted,
			this.colOriginalMessages});
		this.lsvHistory.ContextMenuStrip = this.contextMenuStrip1;
		this.lsvHistory.FullRowSelect = true;
		this.lsvHistory.HideSelection = false;
		this.lsvHistory.Location = new System.Drawing.Point(12, 238);
		this.lsvHistory.Name = "lsvHistory";
		this.lsvHistory.Size = new System.Drawing.Size(869, 210);
		this.lsvHistory.Sorting = System.Windows.Forms.SortOrder.Ascending;
		this.lsvHistory.TabIndex = 21;
		this.lsvHistory.UseCompatibleStateImageBehavior = false;
		this.lsvHistory.View = System.Windows.Forms.View.Details;
		this.lsvHistory.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.History_ColumnClick);
		this.lsvHistory.DoubleClick += new System.EventHandler(this.History_DoubleClick);
		// 
		// colOriginalSource
		// 
		this.colOriginalSource.Text = "Source";
		this.colOriginalSource.Width = 245;
		// 
		// colResults
		// 
		this.colResults.Text = "Destination";
		this.colResults.Width = 245;
		// 
		// colDateConverted
		// 
		this.colDateConverted.Text = "Date Converted";
		this.colDateConverted.Width = 120;
		// 
		// colOriginalMessages
		// 
		this.colOriginalMessages.Text = "Original Messages";
		this.colOriginalMessages.Width = 220;
		// 
		// contextMenuStrip1
		// 
		this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
		this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuLaunchProject,
			this.mnuViewDestinationFolder,
			this.mnuRepeatConversion,
			this.mnuCompareConvertedCodeToOriginalCode,
			this.mnuConversionMessages,
			this.mnuDeleteFromList,
			this.mnuClearEntireList});
		this.contextMenuStrip1.Name = "contextMenuStrip1";
		this.contextMenuStrip1.Size = new System.Drawing.Size(335, 172);
		this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.HistoryMenu_Opening);
		// 
		// mnuLaunchProject
		// 
		this.mnuLaunchProject.Name = "mnuLaunchProject";
		this.mnuLaunchProject.Size = new System.Drawing.Size(334, 24);
		this.mnuLaunchProject.Text = "&Launch Converted Project";
		// 
		// mnuViewDestinationFolder
		// 
		this.mnuViewDestinationFolder.Name = "mnuViewDestinationFolder";
		this.mnuViewDestinationFolder.Size = new System.Drawing.Size(334, 24);
		this.mnuViewDestinationFolder.Text = "&View Target Folder...";
		this.mnuViewDestinationFolder.Click += new System.EventHandler(this.ViewDestinationFolder_Click);
		// 
		// mnuRepeatConversion
		// 
		this.mnuRepeatConversion.Name = "mnuRepeatConversion";
		this.mnuRepeatConversion.Size = new System.Drawing.Size(334, 24);
		this.mnuRepeatConversion.Text = "&Repeat this Conversion";
		this.mnuRepeatConversion.Click += new System.EventHandler(this.RepeatConversion_Click);
		// 
		// mnuCompareConvertedCodeToOriginalCode
		// 
		this.mnuCompareConvertedCodeToOriginalCode.Name = "mnuCompareConvertedCodeToOriginalCode";
		this.mnuCompareConvertedCodeToOriginalCode.Size = new System.Drawing.Size(334, 24);
		this.mnuCompareConvertedCodeToOriginalCode.Text = "&Compare Converted Code to Original...";
		// 
		// mnuConversionMessages
		// 
		this.mnuConversionMessages.Name = "mnuConversionMessages";
		this.mnuConversionMessages.Size = new System.Drawing.Size(334, 24);
		this.mnuConversionMessages.Text = "Remaining Conversion &Messages...";
		this.mnuConversionMessages.Click += new System.EventHandler(this.HistoryMessages_Click);
		// 
		// mnuDeleteFromList
		// 
		this.mnuDeleteFromList.Name = "mnuDeleteFromList";
		this.mnuDeleteFromList.Size = new System.Drawing.Size(334, 24);
		this.mnuDeleteFromList.Text = "Remove from this List";
		this.mnuDeleteFromList.Click += new System.EventHandler(this.DeleteFromList_Click);
		// 
		// mnuClearEntireList
		// 
		this.mnuClearEntireList.Name = "mnuClearEntireList";
		this.mnuClearEntireList.Size = new System.Drawing.Size(334, 24);
		this.mnuClearEntireList.Text = "Clear Entire List";
		this.mnuClearEntireList.Click += new System.EventHandler(this.ClearEntireList_Click);
		// 
		// linkLaunchConvertedProject
		// 
		this.linkLaunchConvertedProject.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.linkLaunchConvertedProject.Enabled = false;
		this.linkLaunchConvertedProject.Location = new System.Drawing.Point(228, 185);
		this.linkLaunchConvertedProject.Name = "linkLaunchConvertedProject";
		this.linkLaunchConvertedProject.Size = new System.Drawing.Size(235, 20);
		this.linkLaunchConvertedProject.TabIndex = 17;
		this.linkLaunchConvertedProject.TabStop = true;
		this.linkLaunchConvertedProject.Text = "Launch converted project";
		// 
		// linkCompare
		// 
		this.linkCompare.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.linkCompare.Enabled = false;
		this.linkCompare.Location = new System.Drawing.Point(473, 185);
		this.linkCompare.Name = "linkCompare";
		this.linkCompare.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.linkCompare.Size = new System.Drawing.Size(290, 20);
		this.linkCompare.TabIndex = 18;
		this.linkCompare.TabStop = true;
		this.linkCompare.Text = "Compare converted code to original";
		this.linkCompare.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Compare_LinkClicked);
		// 
		// linkConversionMessages
		// 
		this.linkConversionMessages.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.linkConversionMessages.Enabled = false;
		this.linkConversionMessages.Location = new System.Drawing.Point(771, 185);
		this.linkConversionMessages.Name = "linkConversionMessages";
		this.linkConversionMessages.Size = new System.Drawing.Size(112, 20);
		this.linkConversionMessages.TabIndex = 19;
		this.linkConversionMessages.TabStop = true;
		this.linkConversionMessages.Text = "Messages";
		this.linkConversionMessages.TextAlign = System.Drawing.ContentAlignment.TopRight;
		this.linkConversionMessages.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ConversionMessages_LinkClicked);
		// 
		// linkViewTargetFolder
		// 
		this.linkViewTargetFolder.Enabled = false;
		this.linkViewTargetFolder.Location = new System.Drawing.Point(12, 185);
		this.linkViewTargetFolder.Name = "linkViewTargetFolder";
		this.linkViewTargetFolder.Size = new System.Drawing.Size(184, 20);
		this.linkViewTargetFolder.TabIndex = 16;
		this.linkViewTargetFolder.TabStop = true;
		this.linkViewTargetFolder.Text = "View target folder";
		this.linkViewTargetFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ViewTargetFolder_LinkClicked);
		// 
		// tabSnippet
		// 
		this.tabSnippet.BackColor = System.Drawing.SystemColors.Window;
		this.tabSnippet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabSnippet.Controls.Add(this.cmdClearTarget);
		this.tabSnippet.Controls.Add(this.cmdClearSource);
		this.tabSnippet.Controls.Add(this.cmdCopyAll);
		this.tabSnippet.Controls.Add(this.cmdInsertFile);
		this.tabSnippet.Controls.Add(this.cmdSaveSnippet);
		this.tabSnippet.Controls.Add(this.cmdConvertSnippet);
		this.tabSnippet.Controls.Add(this.panSnippet);
		this.tabSnippet.Location = new System.Drawing.Point(4, 28);
		this.tabSnippet.Name = "tabSnippet";
		this.tabSnippet.Size = new System.Drawing.Size(896, 462);
		this.tabSnippet.TabIndex = 1;
		this.tabSnippet.Text = "File && Snippet Converter";
		// 
		// cmdClearTarget
		// 
		this.cmdClearTarget.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.cmdClearTarget.BackColor = System.Drawing.SystemColors.Control;
		this.cmdClearTarget.Location = new System.Drawing.Point(604, 418);
		this.cmdClearTarget.Name = "cmdClearTarget";
		this.cmdClearTarget.Size = new System.Drawing.Size(90, 32);
		this.cmdClearTarget.TabIndex = 6;
		this.cmdClearTarget.Text = "Clea&r";
		this.cmdClearTarget.UseVisualStyleBackColor = true;
		this.cmdClearTarget.Click += new System.EventHandler(this.ClearTargetButton_Click);
		// 
		// cmdClearSource
		// 
		this.cmdClearSource.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
		this.cmdClearSource.BackColor = System.Drawing.SystemColors.Control;
		this.cmdClearSource.Location = new System.Drawing.Point(9, 418);
		this.cmdClearSource.Name = "cmdClearSource";
		this.cmdClearSource.Size = new System.Drawing.Size(90, 32);
		this.cmdClearSource.TabIndex = 3;
		this.cmdClearSource.Text = "C&lear";
		this.cmdClearSource.UseVisualStyleBackColor = true;
		this.cmdClearSource.Click += new System.EventHandler(this.ClearSourceButton_Click);
		// 
		// cmdCopyAll
		// 
		this.cmdCopyAll.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.cmdCopyAll.BackColor = System.Drawing.SystemColors.Control;
		this.cmdCopyAll.Location = new System.Drawing.Point(699, 418);
		this.cmdCopyAll.Name = "cmdCopyAll";
		this.cmdCopyAll.Size = new System.Drawing.Size(90, 32);
		this.cmdCopyAll.TabIndex = 7;
		this.cmdCopyAll.Text = "Copy &All";
		this.toolTip1.SetToolTip(this.cmdCopyAll, "Copy the converted code to the clipboard");
		this.cmdCopyAll.UseVisualStyleBackColor = true;
		this.cmdCopyAll.Click += new System.EventHandler(this.CopyAllButton_Click);
		// 
		// cmdInsertFile
		// 
		this.cmdInsertFile.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
		this.cmdInsertFile.BackColor = System.Drawing.SystemColors.Control;
		this.cmdInsertFile.Location = new System.Drawing.Point(104, 418);
		this.cmdInsertFile.Name = "cmdInsertFile";
		this.cmdInsertFile.Size = new System.Drawing.Size(110, 32);
		this.cmdInsertFile.TabIndex = 4;
		this.cmdInsertFile.Text = "&Insert File...";
		this.toolTip1.SetToolTip(this.cmdInsertFile, "Find a file to convert");
		this.cmdInsertFile.UseVisualStyleBackColor = true;
		this.cmdInsertFile.Click += new System.EventHandler(this.InsertFileButton_Click);
		// 
		// cmdSaveSnippet
		// 
		this.cmdSaveSnippet.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.cmdSaveSnippet.BackColor = System.Drawing.SystemColors.Control;
		this.cmdSaveSnippet.Location = new System.Drawing.Point(794, 418);
		this.cmdSaveSnippet.Name = "cmdSaveSnippet";
		this.cmdSaveSnippet.Size = new System.Drawing.Size(90, 32);
		this.cmdSaveSnippet.TabIndex = 8;
		this.cmdSaveSnippet.Text = "&Save...";
		this.toolTip1.SetToolTip(this.cmdSaveSnippet, "Save the converted code to a file");
		this.cmdSaveSnippet.UseVisualStyleBackColor = true;
		this.cmdSaveSnippet.Click += new System.EventHandler(this.SaveSnippetButton_Click);
		// 
		// cmdConvertSnippet
		// 
		this.cmdConvertSnippet.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
		this.cmdConvertSnippet.BackColor = System.Drawing.SystemColors.Control;
		this.cmdConvertSnippet.Location = new System.Drawing.Point(219, 418);
		this.cmdConvertSnippet.Name = "cmdConvertSnippet";
		this.cmdConvertSnippet.Size = new System.Drawing.Size(90, 32);
		this.cmdConvertSnippet.TabIndex = 5;
		this.cmdConvertSnippet.Text = "Con&vert";
		this.cmdConvertSnippet.UseVisualStyleBackColor = true;
		this.cmdConvertSnippet.Click += new System.EventHandler(this.ConvertSnippetButton_Click);
		// 
		// panSnippet
		// 
		this.panSnippet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.panSnippet.Controls.Add(this.txtTargetCode);
		this.panSnippet.Controls.Add(this.splitter1);
		this.panSnippet.Controls.Add(this.txtSourceCode);
		this.panSnippet.Location = new System.Drawing.Point(0, 0);
		this.panSnippet.Name = "panSnippet";
		this.panSnippet.Size = new System.Drawing.Size(894, 409);
		this.panSnippet.TabIndex = 0;
		// 
		// txtTargetCode
		// 
		this.txtTargetCode.BackColor = System.Drawing.SystemColors.Window;
		this.txtTargetCode.ContextMenuStrip = this.contextMenuStrip2;
		this.txtTargetCode.DetectUrls = false;
		this.txtTargetCode.Dock = System.Windows.Forms.DockStyle.Fill;
		this.txtTargetCode.Font = new System.Drawing.Font("Consolas", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.txtTargetCode.HideSelection = false;
		this.txtTargetCode.Location = new System.Drawing.Point(429, 0);
		this.txtTargetCode.MaxLength = 10000000;
		this.txtTargetCode.Name = "txtTargetCode";
		this.txtTargetCode.ReadOnly = true;
		this.txtTargetCode.Size = new System.Drawing.Size(465, 409);
		this.txtTargetCode.TabIndex = 2;
		this.txtTargetCode.Text = "";
		this.toolTip1.SetToolTip(this.txtTargetCode, "The converted output will appear here");
		this.txtTargetCode.WordWrap = false;
		this.txtTargetCode.Enter += new System.EventHandler(this.TargetCode_Enter);
		// 
		// contextMenuStrip2
		// 
		this.contextMenuStrip2.ImageScalingSize = new System.Drawing.Size(20, 20);
		this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuTargetSelectAll,
			this.mnuTargetCopyAll,
			this.mnuTargetClear,
			this.mnuTargetCopySelected,
			this.toolStripSeparator2,
			this.mnuTargetSave,
			this.toolStripSeparator18,
			this.mnuTargetFont,
			this.toolStripSeparator3,
			this.mnuTargetFind,
			this.mnuScrollOriginalCodeToSamePosition});
		this.contextMenuStrip2.Name = "contextMenuStrip1";
		this.contextMenuStrip2.Size = new System.Drawing.Size(381, 230);
		// 
		// mnuTargetSelectAll
		// 
		this.mnuTargetSelectAll.Name = "mnuTargetSelectAll";
		this.mnuTargetSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
		this.mnuTargetSelectAll.Size = new System.Drawing.Size(380, 26);
		this.mnuTargetSelectAll.Text = "Select All";
		this.mnuTargetSelectAll.Click += new System.EventHandler(this.TargetSelectAll_Click);
		// 
		// mnuTargetCopyAll
		// 
		this.mnuTargetCopyAll.Image = ((System.Drawing.Image)(resources.GetObject("mnuTargetCopyAll.Image")));
		this.mnuTargetCopyAll.Name = "mnuTargetCopyAll";
		this.mnuTargetCopyAll.Size = new System.Drawing.Size(380, 26);
		this.mnuTargetCopyAll.Text = "Copy &All";
		this.mnuTargetCopyAll.Click += new System.EventHandler(this.TargetCopyAll_Click);
		// 
		// mnuTargetClear
		// 
		this.mnuTargetClear.Image = ((System.Drawing.Image)(resources.GetObject("mnuTargetClear.Image")));
		this.mnuTargetClear.Name = "mnuTargetClear";
		this.mnuTargetClear.Size = new System.Drawing.Size(380, 26);
		this.mnuTargetClear.Text = "C&lear";
		this.mnuTargetClear.Click += new System.EventHandler(this.TargetClear_Click);
		// 
		// mnuTargetCopySelected
		// 
		this.mnuTargetCopySelected.Name = "mnuTargetCopySelected";
		this.mnuTargetCopySelected.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
		this.mnuTargetCopySelected.Size = new System.Drawing.Size(380, 26);
		this.mnuTargetCopySelected.Text = "&Copy Selected Text";
		this.mnuTargetCopySelected.Click += new System.EventHandler(this.TargetCopySelected_Click);
		// 
		// toolStripSeparator2
		// 
		this.toolStripSeparator2.Name = "toolStripSeparator2";
		this.toolStripSeparator2.Size = new System.Drawing.Size(377, 6);
		// 
		// mnuTargetSave
		// 
		this.mnuTargetSave.Image = ((System.Drawing.Image)(resources.GetObject("mnuTargetSave.Image")));
		this.mnuTargetSave.Name = "mnuTargetSave";
		this.mnuTargetSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
		this.mnuTargetSave.Size = new System.Drawing.Size(380, 26);
		this.mnuTargetSave.Text = "&Save...";
		this.mnuTargetSave.Click += new System.EventHandler(this.TargetSave_Click);
		// 
		// toolStripSeparator18
		// 
		this.toolStripSeparator18.Name = "toolStripSeparator18";
		this.toolStripSeparator18.Size = new System.Drawing.Size(377, 6);
		// 
		// mnuTargetFont
		// 
		this.mnuTargetFont.Image = ((System.Drawing.Image)(resources.GetObject("mnuTargetFont.Image")));
		this.mnuTargetFont.Name = "mnuTargetFont";
		this.mnuTargetFont.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
		this.mnuTargetFont.Size = new System.Drawing.Size(380, 26);
		this.mnuTargetFont.Text = "F&ont...";
		this.mnuTargetFont.Click += new System.EventHandler(this.TargetFont_Click);
		// 
		// toolStripSeparator3
		// 
		this.toolStripSeparator3.Name = "toolStripSeparator3";
		this.toolStripSeparator3.Size = new System.Drawing.Size(377, 6);
		// 
		// mnuTargetFind
		// 
		this.mnuTargetFind.Image = ((System.Drawing.Image)(resources.GetObject("mnuTargetFind.Image")));
		this.mnuTargetFind.Name = "mnuTargetFind";
		this.mnuTargetFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
		this.mnuTargetFind.Size = new System.Drawing.Size(380, 26);
		this.mnuTargetFind.Text = "&Find...";
		this.mnuTargetFind.Click += new System.EventHandler(this.TargetFind_Click);
		// 
		// mnuScrollOriginalCodeToSamePosition
		// 
		this.mnuScrollOriginalCodeToSamePosition.Name = "mnuScrollOriginalCodeToSamePosition";
		this.mnuScrollOriginalCodeToSamePosition.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
		this.mnuScrollOriginalCodeToSamePosition.Size = new System.Drawing.Size(380, 26);
		this.mnuScrollOriginalCodeToSamePosition.Text = "Sc&roll Original Code to Same Position";
		this.mnuScrollOriginalCodeToSamePosition.Click += new System.EventHandler(this.ScrollOriginalCode_Click);
		// 
		// splitter1
		// 
		this.splitter1.BackColor = System.Drawing.SystemColors.Control;
		this.splitter1.Location = new System.Drawing.Point(425, 0);
		this.splitter1.MinExtra = MinimumPaneWidth;
		this.splitter1.MinSize = MinimumPaneWidth;
		this.splitter1.Name = "splitter1";
		this.splitter1.Size = new System.Drawing.Size(4, 409);
		this.splitter1.TabIndex = 46;
		this.splitter1.TabStop = false;
		this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved);
		// 
		// txtSourceCode
		// 
		this.txtSourceCode.AcceptsTab = true;
		this.txtSourceCode.BackColor = System.Drawing.SystemColors.Window;
		this.txtSourceCode.ContextMenuStrip = this.ctxSourceRightClickMenu;
		this.txtSourceCode.DetectUrls = false;
		this.txtSourceCode.Dock = System.Windows.Forms.DockStyle.Left;
		this.txtSourceCode.Font = new System.Drawing.Font("Consolas", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.txtSourceCode.HideSelection = false;
		this.txtSourceCode.Location = new System.Drawing.Point(0, 0);
		this.txtSourceCode.MaxLength = 10000000;
		this.txtSourceCode.Name = "txtSourceCode";
		this.txtSourceCode.Size = new System.Drawing.Size(425, 409);
		this.txtSourceCode.TabIndex = 1;
		this.txtSourceCode.Text = "";
		this.toolTip1.SetToolTip(this.txtSourceCode, "Enter code to convert here");
		this.txtSourceCode.WordWrap = false;
		this.txtSourceCode.TextChanged += new System.EventHandler(this.SourceCode_TextChanged);
		// 
		// ctxSourceRightClickMenu
		// 
		this.ctxSourceRightClickMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
		this.ctxSourceRightClickMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuSourceConvert,
			this.mnuSourceInsertFile,
			this.mnuSourceConvertFromClipboard,
			this.toolStripSeparator12,
			this.mnuCancelConversion,
			this.toolStripSeparator4,
			this.mnuSourceSelectAll,
			this.mnuSourceCopyAll,
			this.mnuSourceClear,
			this.mnuSeparatorBeforeSamples,
			this.mnuSamples,
			this.toolStripSeparator14,
			this.mnuSourceFind,
			this.mnuScrollConvertedCodeToSamePosition,
			this.toolStripSeparator6,
			this.mnuSourceFont,
			this.toolStripSeparator16,
			this.mnuSourceCut,
			this.mnuSourceCopy,
			this.mnuSourcePaste,
			this.mnuSourceUndo});
		this.ctxSourceRightClickMenu.Name = "ctxSourceRightClickMenu";
		this.ctxSourceRightClickMenu.Size = new System.Drawing.Size(396, 430);
		// 
		// mnuSourceConvert
		// 
		this.mnuSourceConvert.Image = ((System.Drawing.Image)(resources.GetObject("mnuSourceConvert.Image")));
		this.mnuSourceConvert.Name = "mnuSourceConvert";
		this.mnuSourceConvert.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
		this.mnuSourceConvert.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceConvert.Text = "Con&vert Snippet";
		this.mnuSourceConvert.Click += new System.EventHandler(this.SourceConvert_Click);
		// 
		// mnuSourceInsertFile
		// 
		this.mnuSourceInsertFile.Image = ((System.Drawing.Image)(resources.GetObject("mnuSourceInsertFile.Image")));
		this.mnuSourceInsertFile.Name = "mnuSourceInsertFile";
		this.mnuSourceInsertFile.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceInsertFile.Text = "&Insert && Convert File...";
		this.mnuSourceInsertFile.Click += new System.EventHandler(this.SourceInsertFile_Click);
		// 
		// mnuSourceConvertFromClipboard
		// 
		this.mnuSourceConvertFromClipboard.Name = "mnuSourceConvertFromClipboard";
		this.mnuSourceConvertFromClipboard.ShortcutKeys = System.Windows.Forms.Keys.F5;
		this.mnuSourceConvertFromClipboard.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceConvertFromClipboard.Text = "Co&nvert from Clipboard";
		this.mnuSourceConvertFromClipboard.Click += new System.EventHandler(this.ConvertFromClipboard_Click);
		// 
		// toolStripSeparator12
		// 
		this.toolStripSeparator12.Name = "toolStripSeparator12";
		this.toolStripSeparator12.Size = new System.Drawing.Size(392, 6);
		// 
		// mnuCancelConversion
		// 
		this.mnuCancelConversion.Enabled = false;
		this.mnuCancelConversion.Image = ((System.Drawing.Image)(resources.GetObject("mnuCancelConversion.Image")));
		this.mnuCancelConversion.Name = "mnuCancelConversion";
		this.mnuCancelConversion.Size = new System.Drawing.Size(395, 26);
		this.mnuCancelConversion.Text = "Cancel the Conversion";
		this.mnuCancelConversion.Click += new System.EventHandler(this.CancelConversion_Click);
		// 
		// toolStripSeparator4
		// 
		this.toolStripSeparator4.Name = "toolStripSeparator4";
		this.toolStripSeparator4.Size = new System.Drawing.Size(392, 6);
		// 
		// mnuSourceSelectAll
		// 
		this.mnuSourceSelectAll.Name = "mnuSourceSelectAll";
		this.mnuSourceSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
		this.mnuSourceSelectAll.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceSelectAll.Text = "Select All";
		this.mnuSourceSelectAll.Click += new System.EventHandler(this.SourceSelectAll_Click);
		// 
		// mnuSourceCopyAll
		// 
		this.mnuSourceCopyAll.Name = "mnuSourceCopyAll";
		this.mnuSourceCopyAll.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceCopyAll.Text = "Copy &All";
		this.mnuSourceCopyAll.Click += new System.EventHandler(this.SourceCopyAll_Click);
		// 
		// mnuSourceClear
		// 
		this.mnuSourceClear.Image = ((System.Drawing.Image)(resources.GetObject("mnuSourceClear.Image")));
		this.mnuSourceClear.Name = "mnuSourceClear";
		this.mnuSourceClear.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceClear.Text = "C&lear";
		this.mnuSourceClear.Click += new System.EventHandler(this.SourceClear_Click);
		// 
		// mnuSeparatorBeforeSamples
		// 
		this.mnuSeparatorBeforeSamples.Name = "mnuSeparatorBeforeSamples";
		this.mnuSeparatorBeforeSamples.Size = new System.Drawing.Size(392, 6);
		// 
		// mnuSamples
		// 
		this.mnuSamples.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuSamplesHidden});
		this.mnuSamples.Name = "mnuSamples";
		this.mnuSamples.Size = new System.Drawing.Size(395, 26);
		this.mnuSamples.Text = "&Samples";
		// 
		// mnuSamplesHidden
		// 
		this.mnuSamplesHidden.Name = "mnuSamplesHidden";
		this.mnuSamplesHidden.Size = new System.Drawing.Size(141, 26);
		this.mnuSamplesHidden.Text = "Hidden";
		// 
		// toolStripSeparator14
		// 
		this.toolStripSeparator14.Name = "toolStripSeparator14";
		this.toolStripSeparator14.Size = new System.Drawing.Size(392, 6);
		// 
		// mnuSourceFind
		// 
		this.mnuSourceFind.Image = ((System.Drawing.Image)(resources.GetObject("mnuSourceFind.Image")));
		this.mnuSourceFind.Name = "mnuSourceFind";
		this.mnuSourceFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
		this.mnuSourceFind.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceFind.Text = "&Find...";
		this.mnuSourceFind.Click += new System.EventHandler(this.SourceFind_Click);
		// 
		// mnuScrollConvertedCodeToSamePosition
		// 
		this.mnuScrollConvertedCodeToSamePosition.Name = "mnuScrollConvertedCodeToSamePosition";
		this.mnuScrollConvertedCodeToSamePosition.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
		this.mnuScrollConvertedCodeToSamePosition.Size = new System.Drawing.Size(395, 26);
		this.mnuScrollConvertedCodeToSamePosition.Text = "Sc&roll Converted Code to Same Position";
		this.mnuScrollConvertedCodeToSamePosition.Click += new System.EventHandler(this.ScrollConvertedCode_Click);
		// 
		// toolStripSeparator6
		// 
		this.toolStripSeparator6.Name = "toolStripSeparator6";
		this.toolStripSeparator6.Size = new System.Drawing.Size(392, 6);
		// 
		// mnuSourceFont
		// 
		this.mnuSourceFont.Image = ((System.Drawing.Image)(resources.GetObject("mnuSourceFont.Image")));
		this.mnuSourceFont.Name = "mnuSourceFont";
		this.mnuSourceFont.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
		this.mnuSourceFont.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceFont.Text = "F&ont...";
		this.mnuSourceFont.Click += new System.EventHandler(this.SourceFont_Click);
		// 
		// toolStripSeparator16
		// 
		this.toolStripSeparator16.Name = "toolStripSeparator16";
		this.toolStripSeparator16.Size = new System.Drawing.Size(392, 6);
		// 
		// mnuSourceCut
		// 
		this.mnuSourceCut.Image = ((System.Drawing.Image)(resources.GetObject("mnuSourceCut.Image")));
		this.mnuSourceCut.Name = "mnuSourceCut";
		this.mnuSourceCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
		this.mnuSourceCut.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceCut.Text = "Cu&t";
		this.mnuSourceCut.Click += new System.EventHandler(this.SourceCut_Click);
		// 
		// mnuSourceCopy
		// 
		this.mnuSourceCopy.Image = ((System.Drawing.Image)(resources.GetObject("mnuSourceCopy.Image")));
		this.mnuSourceCopy.Name = "mnuSourceCopy";
		this.mnuSourceCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
		this.mnuSourceCopy.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceCopy.Text = "&Copy";
		this.mnuSourceCopy.Click += new System.EventHandler(this.SourceCopy_Click);
		// 
		// mnuSourcePaste
		// 
		this.mnuSourcePaste.Image = ((System.Drawing.Image)(resources.GetObject("mnuSourcePaste.Image")));
		this.mnuSourcePaste.Name = "mnuSourcePaste";
		this.mnuSourcePaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
		this.mnuSourcePaste.Size = new System.Drawing.Size(395, 26);
		this.mnuSourcePaste.Text = "&Paste";
		this.mnuSourcePaste.Click += new System.EventHandler(this.SourcePaste_Click);
		// 
		// mnuSourceUndo
		// 
		this.mnuSourceUndo.Name = "mnuSourceUndo";
		this.mnuSourceUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
		this.mnuSourceUndo.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceUndo.Text = "&Undo";
		this.mnuSourceUndo.Click += new System.EventHandler(this.SourceUndo_Click);
		// 
		// toolTip1
		// 
		this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(this.ToolTip_Popup);
		// 
		// menuStrip1
		// 
		this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
		this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuFileHeader,
			this.toolStripMenuItem2,
			this.mnuOptionsHeader,
			this.toolStripMenuItem4,
			this.helpToolStripMenuItem});
		this.menuStrip1.Location = new System.Drawing.Point(0, 0);
		this.menuStrip1.Name = "menuStrip1";
		this.menuStrip1.Size = new System.Drawing.Size(927, 28);
		this.menuStrip1.TabIndex = 44;
		this.menuStrip1.Text = "menuStrip1";
		// 
		// mnuFileHeader
		// 
		this.mnuFileHeader.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuSave,
			this.toolStripSeparator8,
			this.mnuExportOptions,
			this.mnuImportOptions,
			this.mnuBackupAndResetOptionsToDefault,
			this.toolStripSeparator15,
			this.mnuExit});
		this.mnuFileHeader.Name = "toolStripMenuItem1";
		this.mnuFileHeader.Size = new System.Drawing.Size(46, 24);
		this.mnuFileHeader.Text = "&File";
		// 
		// mnuSave
		// 
		this.mnuSave.Image = ((System.Drawing.Image)(resources.GetObject("mnuSave.Image")));
		this.mnuSave.Name = "mnuSave";
		this.mnuSave.Size = new System.Drawing.Size(332, 26);
		this.mnuSave.Text = "&Save Output...";
		this.mnuSave.Click += new System.EventHandler(this.Save_Click);
		// 
		// toolStripSeparator8
		// 
		this.toolStripSeparator8.Name = "toolStripSeparator8";
		this.toolStripSeparator8.Size = new System.Drawing.Size(329, 6);
		// 
		// mnuExportOptions
		// 
		this.mnuExportOptions.Name = "mnuExportOptions";
		this.mnuExportOptions.Size = new System.Drawing.Size(332, 26);
		this.mnuExportOptions.Text = "&Export Options to XML File...";
		this.mnuExportOptions.Click += new System.EventHandler(this.ExportOptions_Click);
		// 
		// mnuImportOptions
		// 
		this.mnuImportOptions.Name = "mnuImportOptions";
		this.mnuImportOptions.Size = new System.Drawing.Size(332, 26);
		this.mnuImportOptions.Text = "&Import Options from XML File...";
		this.mnuImportOptions.Click += new System.EventHandler(this.ImportOptions_Click);
		// 
		// mnuBackupAndResetOptionsToDefault
		// 
		this.mnuBackupAndResetOptionsToDefault.Name = "mnuBackupAndResetOptionsToDefault";
		this.mnuBackupAndResetOptionsToDefault.Size = new System.Drawing.Size(332, 26);
		this.mnuBackupAndResetOptionsToDefault.Text = "&Backup && Reset Options to Default...";
		this.mnuBackupAndResetOptionsToDefault.Click += new System.EventHandler(this.ResetOptions_Click);
		// 
		// toolStripSeparator15
		// 
		this.toolStripSeparator15.Name = "toolStripSeparator15";
		this.toolStripSeparator15.Size = new System.Drawing.Size(329, 6);
		// 
		// mnuExit
		// 
		this.mnuExit.Name = "mnuExit";
		this.mnuExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt)));
		this.mnuExit.Size = new System.Drawing.Size(332, 26);
		this.mnuExit.Text = "E&xit";
		this.mnuExit.Click += new System.EventHandler(this.Exit_Click);
		// 
		// toolStripMenuItem2
		// 
		this.toolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuCut,
			this.mnuCopy,
			this.mnuPaste,
			this.mnuUndo,
			this.toolStripSeparator9,
			this.mnuClear,
			this.mnuCopyAllConvertedCodeViaMainMenu,
			this.toolStripSeparator10,
			this.mnuInsertFile,
			this.toolStripSeparator5,
			this.mnuFind,
			this.mnuFindAgain});
		this.toolStripMenuItem2.Name = "toolStripMenuItem2";
		this.toolStripMenuItem2.Size = new System.Drawing.Size(49, 24);
		this.toolStripMenuItem2.Text = "&Edit";
		// 
		// mnuCut
		// 
		this.mnuCut.Image = ((System.Drawing.Image)(resources.GetObject("mnuCut.Image")));
		this.mnuCut.Name = "mnuCut";
		this.mnuCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
		this.mnuCut.Size = new System.Drawing.Size(259, 26);
		this.mnuCut.Text = "Cu&t";
		this.mnuCut.Click += new System.EventHandler(this.Cut_Click);
		// 
		// mnuCopy
		// 
		this.mnuCopy.Image = ((System.Drawing.Image)(resources.GetObject("mnuCopy.Image")));
		this.mnuCopy.Name = "mnuCopy";
		this.mnuCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
		this.mnuCopy.Size = new System.Drawing.Size(259, 26);
		this.mnuCopy.Text = "&Copy";
		this.mnuCopy.Click += new System.EventHandler(this.Copy_Click);
		// 
		// mnuPaste
		// 
		this.mnuPaste.Image = ((System.Drawing.Image)(resources.GetObject("mnuPaste.Image")));
		this.mnuPaste.Name = "mnuPaste";
		this.mnuPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
		this.mnuPaste.Size = new System.Drawing.Size(259, 26);
		this.mnuPaste.Text = "&Paste";
		this.mnuPaste.Click += new System.EventHandler(this.Paste_Click);
		// 
		// mnuUndo
		// 
		this.mnuUndo.Name = "mnuUndo";
		this.mnuUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
		this.mnuUndo.Size = new System.Drawing.Size(259, 26);
		this.mnuUndo.Text = "&Undo";
		this.mnuUndo.Click += new System.EventHandler(this.Undo_Click);
		// 
		// toolStripSeparator9
		// 
		this.toolStripSeparator9.Name = "toolStripSeparator9";
		this.toolStripSeparator9.Size = new System.Drawing.Size(256, 6);
		// 
		// mnuClear
		// 
		this.mnuClear.Image = ((System.Drawing.Image)(resources.GetObject("mnuClear.Image")));
		this.mnuClear.Name = "mnuClear";
		this.mnuClear.Size = new System.Drawing.Size(259, 26);
		this.mnuClear.Text = "C&lear all Text";
		this.mnuClear.Click += new System.EventHandler(this.Clear_Click);
		// 
		// mnuCopyAllConvertedCodeViaMainMenu
		// 
		this.mnuCopyAllConvertedCodeViaMainMenu.Image = ((System.Drawing.Image)(resources.GetObject("mnuCopyAllConvertedCodeViaMainMenu.Image")));
		this.mnuCopyAllConvertedCodeViaMainMenu.Name = "mnuCopyAllConvertedCodeViaMainMenu";
		this.mnuCopyAllConvertedCodeViaMainMenu.Size = new System.Drawing.Size(259, 26);
		this.mnuCopyAllConvertedCodeViaMainMenu.Text = "Copy &All Converted Code";
		this.mnuCopyAllConvertedCodeViaMainMenu.Click += new System.EventHandler(this.CopyAllConvertedCode_Click);
		// 
		// toolStripSeparator10
		// 
		this.toolStripSeparator10.Name = "toolStripSeparator10";
		this.toolStripSeparator10.Size = new System.Drawing.Size(256, 6);
		// 
		// mnuInsertFile
		// 
		this.mnuInsertFile.Image = ((System.Drawing.Image)(resources.GetObject("mnuInsertFile.Image")));
		this.mnuInsertFile.Name = "mnuInsertFile";
		this.mnuInsertFile.Size = new System.Drawing.Size(259, 26);
		this.mnuInsertFile.Text = "&Insert && Convert File...";
		this.mnuInsertFile.Click += new System.EventHandler(this.InsertFile_Click);
		// 
		// toolStripSeparator5
		// 
		this.toolStripSeparator5.Name = "toolStripSeparator5";
		this.toolStripSeparator5.Size = new System.Drawing.Size(256, 6);
		// 
		// mnuFind
		// 
		this.mnuFind.Image = ((System.Drawing.Image)(resources.GetObject("mnuFind.Image")));
		this.mnuFind.Name = "mnuFind";
		this.mnuFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
		this.mnuFind.Size = new System.Drawing.Size(259, 26);
		this.mnuFind.Text = "&Find...";
		this.mnuFind.Click += new System.EventHandler(this.Find_Click);
		// 
		// mnuFindAgain
		// 
		this.mnuFindAgain.Name = "mnuFindAgain";
		this.mnuFindAgain.ShortcutKeys = System.Windows.Forms.Keys.F3;
		this.mnuFindAgain.Size = new System.Drawing.Size(259, 26);
		this.mnuFindAgain.Text = "Find Again";
		this.mnuFindAgain.Click += new System.EventHandler(this.FindAgain_Click);
		// 
		// mnuOptionsHeader
		// 
		this.mnuOptionsHeader.Name = "mnuOptionsHeader";
		this.mnuOptionsHeader.Size = new System.Drawing.Size(75, 24);
		this.mnuOptionsHeader.Text = "&Options";
		// 
		// toolStripMenuItem4
		// 
		this.toolStripMenuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuConvertProject,
			this.mnuConvertFolder,
			this.mnuConvertSnippet,
			this.mnuQuickFolderConvert,
			this.mnuConvertGroup,
			this.mnuTests});
		this.toolStripMenuItem4.Name = "toolStripMenuItem4";
		this.toolStripMenuItem4.Size = new System.Drawing.Size(74, 24);
		this.toolStripMenuItem4.Text = "&Convert";
		// 
		// mnuConvertProject
		// 
		this.mnuConvertProject.Name = "mnuConvertProject";
		this.mnuConvertProject.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
		this.mnuConvertProject.Size = new System.Drawing.Size(279, 26);
		this.mnuConvertProject.Text = "Convert &Project";
		// 
		// mnuConvertFolder
		// 
		this.mnuConvertFolder.Name = "mnuConvertFolder";
		this.mnuConvertFolder.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
		this.mnuConvertFolder.Size = new System.Drawing.Size(279, 26);
		this.mnuConvertFolder.Text = "Convert &Folder";
		this.mnuConvertFolder.Click += new System.EventHandler(this.ConvertFolder_Click);
		// 
		// mnuConvertSnippet
		// 
		this.mnuConvertSnippet.Name = "mnuConvertSnippet";
		this.mnuConvertSnippet.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
		this.mnuConvertSnippet.Size = new System.Drawing.Size(279, 26);
		this.mnuConvertSnippet.Text = "Convert &Snippet";
		this.mnuConvertSnippet.Click += new System.EventHandler(this.ConvertSnippet_Click);
		// 
		// mnuQuickFolderConvert
		// 
		this.mnuQuickFolderConvert.Name = "mnuQuickFolderConvert";
		this.mnuQuickFolderConvert.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Alt)));
		this.mnuQuickFolderConvert.Size = new System.Drawing.Size(279, 26);
		this.mnuQuickFolderConvert.Text = "Quick Folder Convert";
		this.mnuQuickFolderConvert.Visible = false;
		// 
		// mnuConvertGroup
		// 
		this.mnuConvertGroup.Name = "mnuConvertGroup";
		this.mnuConvertGroup.Size = new System.Drawing.Size(279, 26);
		this.mnuConvertGroup.Text = "Convert &Group";
		// 
		// mnuTests
		// 
		this.mnuTests.Name = "mnuTests";
		this.mnuTests.Size = new System.Drawing.Size(279, 26);
		this.mnuTests.Text = "Tests";
		// 
		// helpToolStripMenuItem
		// 
		this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuHelpContents,
			this.toolStripSeparator7,
			this.mnuPurchase,
			this.mnuUnlockPremiumEdition,
			this.mnuUpdates,
			this.mnuLicenseAgreement,
			this.toolStripSeparator11,
			this.mnuWebSite,
			this.mnuContactSupport,
			this.mnuCopyrights,
			this.toolStripSeparator13,
			this.mnuAbout});
		this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
		this.helpToolStripMenuItem.Size = new System.Drawing.Size(55, 24);
		this.helpToolStripMenuItem.Text = "&Help";
		// 
		// mnuHelpContents
		// 
		this.mnuHelpContents.Image = ((System.Drawing.Image)(resources.GetObject("mnuHelpContents.Image")));
		this.mnuHelpContents.Name = "mnuHelpContents";
		this.mnuHelpContents.ShortcutKeys = System.Windows.Forms.Keys.F1;
		this.mnuHelpContents.Size = new System.Drawing.Size(289, 26);
		this.mnuHelpContents.Text = "&Help";
		this.mnuHelpContents.Click += new System.EventHandler(this.HelpContents_Click);
		// 
		// toolStripSeparator7
		// 
		this.toolStripSeparator7.Name = "toolStripSeparator7";
		this.toolStripSeparator7.Size = new System.Drawing.Size(286, 6);
		// 
		// mnuPurchase
		// 
		this.mnuPurchase.Image = ((System.Drawing.Image)(resources.GetObject("mnuPurchase.Image")));
		this.mnuPurchase.Name = "mnuPurchase";
		this.mnuPurchase.Size = new System.Drawing.Size(289, 26);
		this.mnuPurchase.Text = "&Purchase the Premium Edition";
		this.mnuPurchase.Click += new System.EventHandler(this.Purchase_Click);
		// 
		// mnuUnlockPremiumEdition
		// 
		this.mnuUnlockPremiumEdition.Image = ((System.Drawing.Image)(resources.GetObject("mnuUnlockPremiumEdition.Image")));
		this.mnuUnlockPremiumEdition.Name = "mnuUnlockPremiumEdition";
		this.mnuUnlockPremiumEdition.Size = new System.Drawing.Size(289, 26);
		this.mnuUnlockPremiumEdition.Text = "&Unlock the Premium Edition...";
		this.mnuUnlockPremiumEdition.Click += new System.EventHandler(this.UnlockPremiumEdition_Click);
		// 
		// mnuUpdates
		// 
		this.mnuUpdates.Image = ((System.Drawing.Image)(resources.GetObject("mnuUpdates.Image")));
		this.mnuUpdates.Name = "mnuUpdates";
		this.mnuUpdates.Size = new System.Drawing.Size(289, 26);
		this.mnuUpdates.Text = "&Install the Newest Version...";
		this.mnuUpdates.Click += new System.EventHandler(this.Updates_Click);
		// 
		// mnuLicenseAgreement
		// 
		this.mnuLicenseAgreement.Name = "mnuLicenseAgreement";
		this.mnuLicenseAgreement.Size = new System.Drawing.Size(289, 26);
		this.mnuLicenseAgreement.Text = "&License Agreement";
		this.mnuLicenseAgreement.Click += new System.EventHandler(this.LicenseAgreement_Click);
		// 
		// toolStripSeparator11
		// 
		this.toolStripSeparator11.Name = "toolStripSeparator11";
		this.toolStripSeparator11.Size = new System.Drawing.Size(286, 6);
		// 
		// mnuWebSite
		// 
		this.mnuWebSite.Name = "mnuWebSite";
		this.mnuWebSite.Size = new System.Drawing.Size(289, 26);
		this.mnuWebSite.Text = "Our &Web Site";
		this.mnuWebSite.Click += new System.EventHandler(this.WebSite_Click);
		// 
		// mnuContactSupport
		// 
		this.mnuContactSupport.Name = "mnuContactSupport";
		this.mnuContactSupport.Size = new System.Drawing.Size(289, 26);
		this.mnuContactSupport.Text = "&Contact Support...";
		this.mnuContactSupport.Click += new System.EventHandler(this.ContactSupport_Click);
		// 
		// mnuCopyrights
		// 
		this.mnuCopyrights.Name = "mnuCopyrights";
		this.mnuCopyrights.Size = new System.Drawing.Size(289, 26);
		this.mnuCopyrights.Text = "Copyrights...";
		// 
		// toolStripSeparator13
		// 
		this.toolStripSeparator13.Name = "toolStripSeparator13";
		this.toolStripSeparator13.Size = new System.Drawing.Size(286, 6);
		// 
		// mnuAbout
		// 
		this.mnuAbout.Name = "mnuAbout";
		this.mnuAbout.Size = new System.Drawing.Size(289, 26);
		this.mnuAbout.Text = "&About";
		this.mnuAbout.Click += new System.EventHandler(this.About_Click);
		// 
		// toolStrip1
		// 
		this.toolStrip1.AllowMerge = false;
		this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
		this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tbConvert,
			this.tbCancel,
			this.tbPaste,
			this.tbInsertFile,
			this.tbCopyAllConvertedCode,
			this.tbClear,
			this.tbSave,
			this.tbFind,
			this.tbOptionsDropDown,
			this.tbHelp,
			this.tbNewBuild,
			this.tbSeparator2,
			this.tbOutputLabel,
			this.cboOutputStructure,
			this.tbPurchase});
		this.toolStrip1.Location = new System.Drawing.Point(0, 28);
		this.toolStrip1.Name = "toolStrip1";
		this.toolStrip1.Size = new System.Drawing.Size(927, 28);
		this.toolStrip1.TabIndex = 45;
		this.toolStrip1.Text = "toolStrip1";
		this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ToolStrip_ItemClicked);
		// 
		// tbConvert
		// 
		this.tbConvert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbConvert.Image = ((System.Drawing.Image)(resources.GetObject("tbConvert.Image")));
		this.tbConvert.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbConvert.Name = "tbConvert";
		this.tbConvert.Size = new System.Drawing.Size(29, 25);
		this.tbConvert.ToolTipText = "Convert code";
		// 
		// tbCancel
		// 
		this.tbCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbCancel.Enabled = false;
		this.tbCancel.Image = ((System.Drawing.Image)(resources.GetObject("tbCancel.Image")));
		this.tbCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbCancel.Name = "tbCancel";
		this.tbCancel.Size = new System.Drawing.Size(29, 25);
		this.tbCancel.ToolTipText = "Cancel the conversion";
		// 
		// tbPaste
		// 
		this.tbPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbPaste.Image = ((System.Drawing.Image)(resources.GetObject("tbPaste.Image")));
		this.tbPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbPaste.Name = "tbPaste";
		this.tbPaste.Size = new System.Drawing.Size(29, 25);
		this.tbPaste.ToolTipText = "Paste code snippet";
		// 
		// tbInsertFile
		// 
		this.tbInsertFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbInsertFile.Image = ((System.Drawing.Image)(resources.GetObject("tbInsertFile.Image")));
		this.tbInsertFile.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbInsertFile.Name = "tbInsertFile";
		this.tbInsertFile.Size = new System.Drawing.Size(29, 25);
		this.tbInsertFile.ToolTipText = "Insert file & convert";
		// 
		// tbCopyAllConvertedCode
		// 
		this.tbCopyAllConvertedCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbCopyAllConvertedCode.Image = ((System.Drawing.Image)(resources.GetObject("tbCopyAllConvertedCode.Image")));
		this.tbCopyAllConvertedCode.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbCopyAllConvertedCode.Name = "tbCopyAllConvertedCode";
		this.tbCopyAllConvertedCode.Size = new System.Drawing.Size(29, 25);
		this.tbCopyAllConvertedCode.ToolTipText = "Copy all converted code";
		// 
		// tbClear
		// 
		this.tbClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbClear.Image = ((System.Drawing.Image)(resources.GetObject("tbClear.Image")));
		this.tbClear.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbClear.Name = "tbClear";
		this.tbClear.Size = new System.Drawing.Size(29, 25);
		this.tbClear.ToolTipText = "Clear all text";
		// 
		// tbSave
		// 
		this.tbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbSave.Image = ((System.Drawing.Image)(resources.GetObject("tbSave.Image")));
		this.tbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbSave.Name = "tbSave";
		this.tbSave.Size = new System.Drawing.Size(29, 25);
		this.tbSave.ToolTipText = "Save converted output";
		// 
		// tbFind
		// 
		this.tbFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbFind.Image = ((System.Drawing.Image)(resources.GetObject("tbFind.Image")));
		this.tbFind.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbFind.Name = "tbFind";
		this.tbFind.Size = new System.Drawing.Size(29, 25);
		this.tbFind.ToolTipText = "Find";
		// 
		// tbOptionsDropDown
		// 
		this.tbOptionsDropDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbOptionsDropDown.Image = ((System.Drawing.Image)(resources.GetObject("tbOptionsDropDown.Image")));
		this.tbOptionsDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbOptionsDropDown.Name = "tbOptionsDropDown";
		this.tbOptionsDropDown.Size = new System.Drawing.Size(34, 25);
		this.tbOptionsDropDown.ToolTipText = "Options";
		// 
		// tbHelp
		// 
		this.tbHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbHelp.Image = ((System.Drawing.Image)(resources.GetObject("tbHelp.Image")));
		this.tbHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbHelp.Name = "tbHelp";
		this.tbHelp.Size = new System.Drawing.Size(29, 25);
		this.tbHelp.ToolTipText = "Help for the current tab";
		// 
		// tbNewBuild
		// 
		this.tbNewBuild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbNewBuild.Image = ((System.Drawing.Image)(resources.GetObject("tbNewBuild.Image")));
		this.tbNewBuild.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbNewBuild.Name = "tbNewBuild";
		this.tbNewBuild.Size = new System.Drawing.Size(29, 25);
		this.tbNewBuild.ToolTipText = "Install the newest version";
		// 
		// tbSeparator2
		// 
		this.tbSeparator2.Name = "tbSeparator2";
		this.tbSeparator2.Size = new System.Drawing.Size(6, 28);
		// 
		// tbOutputLabel
		// 
		this.tbOutputLabel.Name = "tbOutputLabel";
		this.tbOutputLabel.Size = new System.Drawing.Size(58, 25);
		this.tbOutputLabel.Text = "Output:";
		// 
		// cboOutputStructure
		// 
		this.cboOutputStructure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cboOutputStructure.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.cboOutputStructure.Name = "cboOutputStructure";
		this.cboOutputStructure.Size = new System.Drawing.Size(250, 28);
		// 
		// tbPurchase
		// 
		this.tbPurchase.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.tbPurchase.AutoToolTip = false;
		this.tbPurchase.Image = ((System.Drawing.Image)(resources.GetObject("tbPurchase.Image")));
		this.tbPurchase.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbPurchase.Name = "tbPurchase";
		this.tbPurchase.Size = new System.Drawing.Size(230, 25);
		this.tbPurchase.Text = "&Purchase the Premium Edition";
		this.tbPurchase.Click += new System.EventHandler(this.PurchaseButton_Click);
		// 
		// notifyIcon
		// 
		this.notifyIcon.Text = "notifyIcon1";
		this.notifyIcon.Visible = true;
		// 
		// frmMain
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.ClientSize = new System.Drawing.Size(927, 575);
		this.Controls.Add(this.toolStrip1);
		this.Controls.Add(this.menuStrip1);
		this.Controls.Add(this.tabMain);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MinimumSize = new System.Drawing.Size(890, 576);
		this.Name = "frmMain";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.tabMain.ResumeLayout(false);
		this.tabAggregate.ResumeLayout(false);
		this.tabAggregate.PerformLayout();
		this.contextMenuStrip1.ResumeLayout(false);
		this.tabSnippet.ResumeLayout(false);
		this.panSnippet.ResumeLayout(false);
		this.contextMenuStrip2.ResumeLayout(false);
		this.ctxSourceRightClickMenu.ResumeLayout(false);
		this.menuStrip1.ResumeLayout(false);
		this.menuStrip1.PerformLayout();
		this.toolStrip1.ResumeLayout(false);
		this.toolStrip1.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();

	}
}
