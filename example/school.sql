-- A small answer database: a table with rows and field properties, a query, a form with two
-- controls and a report, in the stand-in's SQLite form.
CREATE TABLE Books (BookId COUNTER PRIMARY KEY, Title TEXT(60), Pages LONG);
INSERT INTO Books VALUES (1, 'Kokoro', 248), (2, 'Snow Country', 175), (3, 'The Sound of Waves', 183);
CREATE TABLE MSysObjects (Id INTEGER PRIMARY KEY, ParentId INTEGER, Type TEXT NOT NULL, Name TEXT NOT NULL);
CREATE TABLE MSysProperties (ObjectId INTEGER NOT NULL, Name TEXT NOT NULL, Value);
INSERT INTO MSysObjects VALUES
  (1, NULL, 'Table', 'Books'), (2, 1, 'Field', 'Title'),
  (3, NULL, 'Query', 'LongBooks'),
  (4, NULL, 'Form', 'BookForm'), (5, 4, 'Control', 'txtTitle'), (6, 4, 'Control', 'lblTitle'),
  (7, NULL, 'Report', 'BookList'), (8, NULL, 'Module', 'Tools');
INSERT INTO MSysProperties VALUES
  (2, 'Description', 'Book title'), (2, 'ColumnWidth', 3000),
  (3, 'SQL', 'SELECT Title FROM Books WHERE Pages > 180'),
  (4, 'Caption', 'Books'),
  (5, 'ControlType', 109), (5, 'ControlSource', 'Title'), (5, 'Width', 3000),
  (6, 'ControlType', 100), (6, 'Caption', 'Title'),
  (7, 'Caption', 'Book list'), (7, 'RecordSource', 'Books'),
  (8, 'Type', 0);
