-- Stand-in schema of the Lexware main database (SQL Anywhere: LXOffice -> lxoffice.db in the stand-in data folder),
-- for SQLite. Lexware keeps its companies (Mandanten) apart: this main database lists them, and each company has a
-- database of its own named by its folder szPath (e.g. F1 -> f1.db), whose schema is lexware_company.sql.
-- Only the tables and columns that the program reads. Text COLLATE NOCASE like SQL Anywhere's case-insensitive
-- default collation. stub_logins holds the logins the database accepts (not a table of Lexware): the program logs in
-- as user "_login_" with the encrypted database password, "" where Lexware has none.

-- Mandanten: szPath = folder and database name of the company; szDBVersion = version of its database, its first part
-- the Lexware year (e.g. "22.03.00.0045" for Lexware 2022); szNewDBVersion = version it is being converted to, if any.
CREATE TABLE FK_Firmen_LXG (
	szName VARCHAR(80) COLLATE NOCASE,
	szPath VARCHAR(255) COLLATE NOCASE,
	szDBVersion VARCHAR(20),
	szNewDBVersion VARCHAR(20)
);

CREATE TABLE stub_logins (
	user VARCHAR(128),
	password VARCHAR(128)
);
