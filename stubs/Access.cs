// Stand-in for Microsoft Access: the Access application (automation object model) over a SQLite file:
// forms, reports, controls, macros, modules and pages come from MSysObjects and MSysProperties.
using System;
using System.Collections;
using System.Collections.Generic;
using AccessStub;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Access
{
    public enum AcFormView { acNormal = 0, acDesign = 1 }

    public enum AcView { acViewDesign = 1 }

    public enum AcFormOpenDataMode { acFormPropertySettings = -1, acFormReadOnly = 2 }

    public enum AcWindowMode { acWindowNormal = 0, acHidden = 1 }

    public enum AcQuitOption { acQuitSaveAll = 1 }

    public enum AcSection { acHeader = 1, acFooter = 2 }

    public enum AcObjectType { acForm = 2, acReport = 3, acMacro = 4, acModule = 5, acDataAccessPage = 6 }

    public enum AcModuleType { acStandardModule = 0, acClassModule = 1 }

    public class Application
    {
        internal AccessFile File;

        /// <summary>
        /// Setting Visible shows nothing here, unlike Access, whose main window appears when it is
        /// set to true.
        /// </summary>
        public bool Visible { get; set; }

        public MsoAutomationSecurity AutomationSecurity { get; set; }

        public DoCmd DoCmd
        {
            get { return new DoCmd(this); }
        }

        public Forms Forms { get; } = new Forms();

        public Reports Reports { get; } = new Reports();

        public Modules Modules { get; } = new Modules();

        public CurrentProject CurrentProject
        {
            get { return new CurrentProject(File); }
        }

        /// <summary>
        /// Exclusive and bstrPassword are ignored and the file is always opened read-write, whereas
        /// Access needs the password to open an encrypted database.
        /// </summary>
        public void OpenCurrentDatabase(string filepath, bool Exclusive, string bstrPassword)
        {
            File = new AccessFile(filepath);
        }

        public void CloseCurrentDatabase()
        {
            File?.Connection.Close();
            File = null;
            Forms.Items.Clear();
            Reports.Items.Clear();
            Modules.Items.Clear();
        }

        /// <summary>
        /// The option is ignored and nothing is saved, unlike Access, where acQuitSaveAll saves
        /// every open object before quitting.
        /// </summary>
        public void Quit(AcQuitOption Option)
        {
            CloseCurrentDatabase();
        }

        /// <summary>The Database object's property of that name; throws when there is none.</summary>
        public object GetOption(string OptionName)
        {
            List<Stored> database = File.Objects("Database", null);
            if (database.Count == 0 || !database[0].Has(OptionName))
            {
                throw new ArgumentException("Invalid option name: " + OptionName);
            }
            return AccessFile.Shown(database[0].Raw(OptionName));
        }

        /// <summary>The stored top-level object of that type; throws when the database has none.</summary>
        internal Stored Find(string type, object name)
        {
            return File.Object(type, name.ToString(), null)
                   ?? throw new ArgumentException("The database has no " + type + " named '" + name + "'.");
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class DoCmd
    {
        private readonly Application app;

        internal DoCmd(Application app)
        {
            this.app = app;
        }

        /// <summary>
        /// Only the name is used: view, filter, where condition, data mode, window mode and
        /// OpenArgs are ignored, and opening the same form twice adds a second entry to Forms,
        /// whereas Access activates the form already open.
        /// </summary>
        public void OpenForm(object FormName, AcFormView View, object FilterName, object WhereCondition, AcFormOpenDataMode DataMode, AcWindowMode WindowMode, object OpenArgs)
        {
            app.Forms.Items.Add(new Form(app.File, app.Find("Form", FormName)));
        }

        /// <summary>
        /// Only the name is used; the view, filter, where condition and window mode have no effect,
        /// so nothing is previewed or printed as Access would do.
        /// </summary>
        public void OpenReport(object ReportName, AcView View, object FilterName, object WhereCondition, AcWindowMode WindowMode, object OpenArgs)
        {
            app.Reports.Items.Add(new Report(app.File, app.Find("Report", ReportName)));
        }

        public void OpenModule(object ModuleName)
        {
            app.Modules.Items.Add(new Module(app.Find("Module", ModuleName)));
        }

        /// <summary>Runs no actions; a missing macro throws.</summary>
        public void RunMacro(object MacroName)
        {
            app.Find("Macro", MacroName);
        }
    }

    /// <summary>The opened objects of one kind; the indexer throws for any other.</summary>
    public class Forms : NamedList<Form>
    {
        internal Forms() : base(new List<Form>(), f => f.Name)
        {
        }
    }

    public class Reports : NamedList<Report>
    {
        internal Reports() : base(new List<Report>(), r => r.Name)
        {
        }
    }

    public class Modules : NamedList<Module>
    {
        internal Modules() : base(new List<Module>(), m => m.Name)
        {
        }
    }

    public class Controls : NamedList<Control>
    {
        internal Controls() : base(new List<Control>(), c => c.Name)
        {
        }
    }

    /// <summary>An object whose members read its stored properties.</summary>
    public abstract class Stand
    {
        internal readonly Stored Stored;

        internal Stand(Stored stored)
        {
            Stored = stored;
        }

        public string Name
        {
            get { return Stored.Name; }
        }
    }

    public class CurrentProject
    {
        private readonly AccessFile file;

        internal CurrentProject(AccessFile file)
        {
            this.file = file;
        }

        private AllObjects All(string type, AcObjectType kind)
        {
            return new AllObjects(file.Objects(type, null).ConvertAll(o => new AccessObject(o.Name, kind)));
        }

        public AllObjects AllForms
        {
            get { return All("Form", AcObjectType.acForm); }
        }

        public AllObjects AllReports
        {
            get { return All("Report", AcObjectType.acReport); }
        }

        public AllObjects AllMacros
        {
            get { return All("Macro", AcObjectType.acMacro); }
        }

        public AllObjects AllModules
        {
            get { return All("Module", AcObjectType.acModule); }
        }

        public AllObjects AllDataAccessPages
        {
            get { return All("Page", AcObjectType.acDataAccessPage); }
        }
    }

    public class AllObjects : IEnumerable
    {
        private readonly List<AccessObject> items;

        internal AllObjects(List<AccessObject> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class AccessObject
    {
        internal AccessObject(string name, AcObjectType type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; }

        public AcObjectType Type { get; }
    }

    /// <summary>The sections of a form or report, indexed by AcSection; one not stored throws.</summary>
    public class Sections
    {
        private readonly List<Stored> items;

        internal Sections(List<Stored> items)
        {
            this.items = items;
        }

        public Section this[AcSection Index]
        {
            get
            {
                Stored found = items.Find(s => s.Name == ((int)Index).ToString());
                return found != null ? new Section(found) : throw new ArgumentException("The section " + Index + " is not there.");
            }
        }
    }

    public class Section : Stand
    {
        internal Section(Stored stored) : base(stored)
        {
        }

        public short Height
        {
            get { return Stored.Get<short>("Height"); }
        }
    }

    /// <summary>What forms and reports share: their sections, controls and code module.</summary>
    public abstract class FormOrReport : Stand, IEnumerable
    {
        internal FormOrReport(AccessFile file, Stored stored) : base(stored)
        {
            Section = new Sections(file.Objects("Section", stored.Id));
            foreach (Stored control in file.Objects("Control", stored.Id))
            {
                Controls.Items.Add(Control.Of(control));
            }
            List<Stored> module = file.Objects("Module", stored.Id);
            Module = new Module(module.Count > 0 ? module[0] : new Stored(-1, ""));
        }

        public Sections Section { get; }

        public Controls Controls { get; } = new Controls();

        public Module Module { get; }

        public string Caption
        {
            get { return Stored.Get<string>("Caption"); }
        }

        public string RecordSource
        {
            get { return Stored.Get<string>("RecordSource"); }
        }

        public IEnumerator GetEnumerator()
        {
            return Controls.GetEnumerator();
        }
    }

    public class Form : FormOrReport
    {
        internal Form(AccessFile file, Stored stored) : base(file, stored)
        {
        }

        public int DatasheetBackColor { get { return Stored.Get<int>("DatasheetBackColor"); } }
        public byte BorderStyle { get { return Stored.Get<byte>("BorderStyle"); } }
        public short WindowHeight { get { return Stored.Get<short>("WindowHeight"); } }
        public short WindowWidth { get { return Stored.Get<short>("WindowWidth"); } }
        public string Picture { get { return Stored.Get<string>("Picture"); } }
        public bool PictureTiling { get { return Stored.Get<bool>("PictureTiling"); } }
        public byte PictureAlignment { get { return Stored.Get<byte>("PictureAlignment"); } }
        public byte MinMaxButtons { get { return Stored.Get<byte>("MinMaxButtons"); } }
        public byte ScrollBars { get { return Stored.Get<byte>("ScrollBars"); } }
        public string Filter { get { return Stored.Get<string>("Filter"); } }
        public string OrderBy { get { return Stored.Get<string>("OrderBy"); } }
        public bool NavigationButtons { get { return Stored.Get<bool>("NavigationButtons"); } }
        public bool AllowAdditions { get { return Stored.Get<bool>("AllowAdditions"); } }
        public bool FilterOn { get { return Stored.Get<bool>("FilterOn"); } }
        public bool RecordSelectors { get { return Stored.Get<bool>("RecordSelectors"); } }
        public bool AllowFormView { get { return Stored.Get<bool>("AllowFormView"); } }
        public bool SplitFormSplitterBar { get { return Stored.Get<bool>("SplitFormSplitterBar"); } }
        public bool DividingLines { get { return Stored.Get<bool>("DividingLines"); } }
        public bool CloseButton { get { return Stored.Get<bool>("CloseButton"); } }
        public bool ControlBox { get { return Stored.Get<bool>("ControlBox"); } }
    }

    public class Report : FormOrReport
    {
        private readonly List<Stored> groupLevels;

        internal Report(AccessFile file, Stored stored) : base(file, stored)
        {
            groupLevels = file.Objects("GroupLevel", stored.Id);
        }

        /// <summary>The number of controls on the report.</summary>
        public int Count
        {
            get { return Controls.Count; }
        }

        public GroupLevels GroupLevel
        {
            get { return new GroupLevels(groupLevels); }
        }

        public byte PictureType { get { return Stored.Get<byte>("PictureType"); } }
        public bool LayoutForPrint { get { return Stored.Get<bool>("LayoutForPrint"); } }
    }

    public class GroupLevels
    {
        private readonly List<Stored> items;

        internal GroupLevels(List<Stored> items)
        {
            this.items = items;
        }

        /// <summary>A level past the last throws.</summary>
        public GroupLevel this[int Index]
        {
            get { return new GroupLevel(items[Index]); }
        }
    }

    public class GroupLevel : Stand
    {
        internal GroupLevel(Stored stored) : base(stored)
        {
        }

        public string ControlSource { get { return Stored.Get<string>("ControlSource"); } }
        public bool GroupHeader { get { return Stored.Get<bool>("GroupHeader"); } }
        public bool SortOrder { get { return Stored.Get<bool>("SortOrder"); } }
    }

    /// <summary>A control; a text box (ControlType 109) is a TextBoxClass and a check box (106) a CheckBoxClass.</summary>
    public class Control : Stand
    {
        internal Control(Stored stored) : base(stored)
        {
        }

        internal static Control Of(Stored stored)
        {
            switch (stored.Get<byte>("ControlType"))
            {
                case 109: return new TextBoxClass(stored);
                case 106: return new CheckBoxClass(stored);
                default: return new Control(stored);
            }
        }

        public int BackColor { get { return Stored.Get<int>("BackColor"); } }
        public string Caption { get { return Stored.Get<string>("Caption"); } }
        public string ControlSource { get { return Stored.Get<string>("ControlSource"); } }
        public string ControlTipText { get { return Stored.Get<string>("ControlTipText"); } }
        public byte ControlType { get { return Stored.Get<byte>("ControlType"); } }
        public bool Enabled { get { return Stored.Get<bool>("Enabled"); } }
        public bool FontBold { get { return Stored.Get<bool>("FontBold"); } }
        public bool FontItalic { get { return Stored.Get<bool>("FontItalic"); } }
        public string FontName { get { return Stored.Get<string>("FontName"); } }
        public short FontSize { get { return Stored.Get<short>("FontSize"); } }
        public bool FontUnderline { get { return Stored.Get<bool>("FontUnderline"); } }
        public int ForeColor { get { return Stored.Get<int>("ForeColor"); } }
        public short Height { get { return Stored.Get<short>("Height"); } }
        public string InputMask { get { return Stored.Get<string>("InputMask"); } }
        public short Left { get { return Stored.Get<short>("Left"); } }
        public string OnClick { get { return Stored.Get<string>("OnClick"); } }
        public string RowSource { get { return Stored.Get<string>("RowSource"); } }
        public string SourceObject { get { return Stored.Get<string>("SourceObject"); } }
        public byte SpecialEffect { get { return Stored.Get<byte>("SpecialEffect"); } }
        public string StyleImageData { get { return Stored.Get<string>("StyleImageData"); } }
        public short TabIndex { get { return Stored.Get<short>("TabIndex"); } }
        public string Tag { get { return Stored.Get<string>("Tag"); } }
        public byte TextAlign { get { return Stored.Get<byte>("TextAlign"); } }
        public short Top { get { return Stored.Get<short>("Top"); } }
        public bool Visible { get { return Stored.Get<bool>("Visible"); } }
        public short Width { get { return Stored.Get<short>("Width"); } }
    }

    public class TextBoxClass : Control
    {
        internal TextBoxClass(Stored stored) : base(stored)
        {
        }
    }

    public class CheckBoxClass : Control
    {
        internal CheckBoxClass(Stored stored) : base(stored)
        {
        }
    }

    public class Module : Stand
    {
        internal Module(Stored stored) : base(stored)
        {
        }

        public AcModuleType Type
        {
            get { return Stored.Get<AcModuleType>("Type"); }
        }

        /// <summary>Finds the text in the stored "Code" from StartLine on and sets the four positions to the first match.</summary>
        public bool Find(string Target, ref int StartLine, ref int StartColumn, ref int EndLine, ref int EndColumn, bool WholeWord, bool MatchCase, bool PatternSearch)
        {
            string[] lines = Stored.Get<string>("Code").Split('\n');
            // WholeWord and PatternSearch are ignored, and StartColumn, EndLine and EndColumn do
            // not bound the search, unlike Access, which searches only within the range they give.
            for (int line = Math.Max(StartLine, 1) - 1; line < lines.Length; line++)
            {
                int column = lines[line].IndexOf(Target, MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
                if (column >= 0)
                {
                    StartLine = EndLine = line + 1;
                    StartColumn = column + 1;
                    EndColumn = column + Target.Length + 1;
                    return true;
                }
            }
            return false;
        }
    }
}
