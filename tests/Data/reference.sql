-- The reference database of the tests: a school's classes and students, with their field
-- properties, a relation, queries, a form, reports, a macro, modules and a page.
CREATE TABLE Classes (ClassId LONG PRIMARY KEY, Title TEXT(30), Room SHORT);
CREATE TABLE Students (StudentId COUNTER PRIMARY KEY, Name TEXT(50), ClassId LONG, Score DOUBLE, Born DATETIME, Active YESNO);
CREATE TABLE Linked (Code TEXT, Label TEXT);
CREATE INDEX ByClass ON Students (ClassId);
INSERT INTO Classes VALUES (1, 'Math', 101), (2, 'Art', 202);
INSERT INTO Students VALUES (1, 'Aiko', 1, 88.5, '2008-04-01', 1), (2, 'Ben', 2, 72, '2008-06-15', 0), (3, 'Chika', 1, 95, '2009-01-20', 1);

CREATE TABLE MSysObjects (Id INTEGER PRIMARY KEY, ParentId INTEGER, Type TEXT NOT NULL, Name TEXT NOT NULL);
CREATE TABLE MSysProperties (ObjectId INTEGER NOT NULL, Name TEXT NOT NULL, Value);
INSERT INTO MSysObjects VALUES
  (1, NULL, 'Database', 'school'),
  (2, NULL, 'Table', 'Students'), (3, 2, 'Field', 'Name'), (4, 2, 'Field', 'Score'),
  (5, NULL, 'Table', 'Classes'), (6, NULL, 'Table', 'Linked'),
  (7, NULL, 'Relation', 'ClassesStudents'),
  (8, NULL, 'Query', 'TopStudents'), (9, 8, 'Parameter', 'MinScore'),
  (10, NULL, 'Query', 'ClassRoster'), (11, NULL, 'Query', 'AddClass'), (12, NULL, 'Query', 'NameSearch'),
  (20, NULL, 'Form', 'StudentForm'), (21, 20, 'Section', '1'), (22, 20, 'Section', '2'),
  (23, 20, 'Control', 'txtName'), (24, 20, 'Control', 'cboClass'), (25, 20, 'Control', 'lblTitle'),
  (26, 20, 'Control', 'btnSave'), (27, 20, 'Control', 'subGrades'), (28, 20, 'Module', 'Form_StudentForm'),
  (40, NULL, 'Report', 'StudentReport'), (41, 40, 'Section', '1'), (42, 40, 'Section', '2'),
  (43, 40, 'Control', 'txtName'), (44, 40, 'Control', 'chkActive'), (45, 40, 'Control', 'lblTitle'),
  (46, 40, 'GroupLevel', '0'), (47, 40, 'GroupLevel', '1'),
  (50, NULL, 'Report', '2'), (51, 50, 'Control', 'lblA'), (52, 50, 'Control', 'lblB'),
  (60, NULL, 'Macro', 'AutoExec'), (61, NULL, 'Module', 'Utilities'), (62, NULL, 'Module', 'Logger'),
  (63, NULL, 'Page', 'StudentPage');
INSERT INTO MSysProperties VALUES
  (1, 'AppTitle', 'School'),
  (2, 'Description', 'Enrolled students'), (2, 'DatasheetFontName', 'Arial'), (2, 'RowHeight', 300),
  (2, 'OrientationBiDi', 'False'), (2, 'SharePointViewsEnabled', 'True'), (2, 'GridlineColor', 12632256),
  (2, 'OrderBy', 'Name'), (2, 'ValidationRule', '[Score] >= 0'), (2, 'ValidationText', 'No negative scores'),
  (3, 'Description', 'Full name'), (3, 'ColumnWidth', 2000), (3, 'ColumnHidden', 'False'),
  (3, 'DefaultValue', 'Anon'), (3, 'EditMask', '>L<??????'), (3, 'ValidationRule', 'Is Not Null And <>Null'),
  (3, 'RowSource', 'Aiko;Ben;Chika'), (3, 'Value', 'photo.png'), (3, 'SortOrder', 2), (3, 'Required', 'True'),
  (4, 'ColumnHidden', 'True'), (4, 'ColumnWidth', 1200),
  (6, 'Connect', ';DATABASE=C:\data\source.accdb'), (6, 'SourceTableName', 'Codes'),
  (7, 'Table', 'Classes'), (7, 'ForeignTable', 'Students'),
  (8, 'SQL', 'SELECT Name, Score FROM Students WHERE Score >= 80 ORDER BY Score DESC'),
  (9, 'Type', 7),
  (10, 'SQL', 'SELECT Students.Name, Classes.Title FROM Students INNER JOIN Classes ON Students.ClassId = Classes.ClassId'),
  (11, 'SQL', 'INSERT INTO Classes VALUES (3, ''Music'', 303)'),
  (12, 'SQL', 'SELECT Name, Score FROM Students WHERE Name LIKE ''A%'''),
  (20, 'Caption', 'Students'), (20, 'WindowWidth', 9600), (20, 'WindowHeight', 5360), (20, 'BorderStyle', 2),
  (20, 'DatasheetBackColor', 16777215), (20, 'Picture', 'bg.png'), (20, 'PictureTiling', 'False'),
  (20, 'PictureAlignment', 2), (20, 'ScrollBars', 3), (20, 'MinMaxButtons', 3), (20, 'RecordSource', 'Students'),
  (20, 'Filter', 'Active = True'), (20, 'OrderBy', 'Name'), (20, 'NavigationButtons', 'True'),
  (20, 'AllowAdditions', 'True'), (20, 'FilterOn', 'False'), (20, 'RecordSelectors', 'True'),
  (20, 'AllowFormView', 'True'), (20, 'SplitFormSplitterBar', 'True'), (20, 'DividingLines', 'False'),
  (20, 'CloseButton', 'True'), (20, 'ControlBox', 'True'),
  (21, 'Height', 600), (22, 'Height', 400),
  (23, 'ControlType', 109), (23, 'ControlSource', 'Name'), (23, 'Left', 1000), (23, 'Top', 500), (23, 'Width', 2000),
  (23, 'Height', 300), (23, 'FontName', 'Arial'), (23, 'FontSize', 11), (23, 'FontBold', 'True'),
  (23, 'FontItalic', 'False'), (23, 'FontUnderline', 'True'), (23, 'ForeColor', 0), (23, 'BackColor', 16777215),
  (23, 'SpecialEffect', 2), (23, 'ControlTipText', 'Full name'), (23, 'InputMask', '>L<??????'),
  (23, 'Visible', 'True'), (23, 'Enabled', 'True'), (23, 'TabIndex', 0), (23, 'StyleImageData', 'none'),
  (24, 'ControlType', 111), (24, 'ControlSource', 'ClassId'), (24, 'RowSource', 'SELECT ClassId, Title FROM Classes'),
  (24, 'TabIndex', 1), (24, 'Enabled', 'True'),
  (25, 'ControlType', 100), (25, 'Caption', 'Student'), (25, 'FontName', 'Arial'), (25, 'FontSize', 14),
  (26, 'ControlType', 104), (26, 'Caption', 'Save'), (26, 'OnClick', '[Event Procedure]'), (26, 'TabIndex', 2),
  (27, 'ControlType', 112), (27, 'SourceObject', 'Form.Grades'),
  (28, 'Code', 'Private Sub btnSave_Click()
    DoCmd.RunCommand acCmdSaveRecord
End Sub'),
  (40, 'Caption', 'Student list'), (40, 'RecordSource', 'SELECT * FROM Students'), (40, 'PictureType', 0),
  (40, 'LayoutForPrint', 'True'), (41, 'Height', 500), (42, 'Height', 300),
  (43, 'ControlType', 109), (43, 'ControlSource', 'Name'), (43, 'FontSize', 12), (43, 'FontItalic', 'True'),
  (43, 'FontBold', 'True'), (43, 'FontUnderline', 'True'), (43, 'FontName', 'Arial'), (43, 'Left', 500),
  (43, 'Top', 200), (43, 'Width', 2400), (43, 'Height', 320), (43, 'BackColor', 16777215), (43, 'Tag', 'name'),
  (43, 'SpecialEffect', 0), (43, 'ForeColor', 255), (43, 'TextAlign', 1), (43, 'Caption', ''),
  (44, 'ControlType', 106), (44, 'ControlSource', 'Active'),
  (45, 'ControlType', 100), (45, 'Caption', 'Students'),
  (46, 'ControlSource', 'ClassId'), (46, 'GroupHeader', 'True'), (46, 'SortOrder', 'False'),
  (47, 'ControlSource', 'Name'), (47, 'GroupHeader', 'False'), (47, 'SortOrder', 'True'),
  (51, 'ControlType', 100), (52, 'ControlType', 100),
  (61, 'Type', 0), (62, 'Type', 1);
-- Classes carries 42 more properties, so that its properties reach position 42.
INSERT INTO MSysProperties
  WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 42)
  SELECT 5, 'Setting' || i, i FROM n;
