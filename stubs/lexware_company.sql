-- Stand-in schema of a Lexware company database (SQL Anywhere: one per company, named by its folder, e.g. F1 -> f1.db
-- in the stand-in data folder), for SQLite. The list of companies is in the main database: lexware_main.sql.
-- Only the tables and columns that the DortaNex table classes and xLx read and write, one block per table in
-- alphabetical order. Types as SQL Anywhere compares and sorts them: numbers and ids INTEGER (so ID='5' and MAX(ID)
-- work), amounts DECIMAL (read back as decimal), flags INTEGER 0/1 (read as "0"/"1"), text COLLATE NOCASE like
-- SQL Anywhere's case-insensitive default collation, times TIMESTAMP. An INTEGER PRIMARY KEY is numbered by SQLite
-- where the program leaves it out, as Lexware numbers it. stub_logins holds the logins the database accepts (not a
-- table of Lexware): Lexware user name and encrypted password ("" where the user has none).

-- Belegnummern (Aufträge, Angebote, Kassenbelege: AuftragsKennung 16, szFremdBelegNr = Belegnummer der Kasse)
CREATE TABLE FK_Auftrag (
	SheetNr INTEGER PRIMARY KEY,
	AuftragsNr VARCHAR(20) COLLATE NOCASE,
	AuftragsKennung INTEGER,
	bKonditionen_ist_brutto INTEGER,
	Datum_erfassung TIMESTAMP,
	tsLiefertermin TIMESTAMP,
	Texte_Kopftext VARCHAR(4000) COLLATE NOCASE,
	Summen_netto_haupt DECIMAL(15,4),
	Summen_brutto_haupt DECIMAL(15,4),
	Summen_ust_gesamt DECIMAL(15,4),
	Summen_abschlag_forderung DECIMAL(15,4),
	Summen_gesamt DECIMAL(15,4),
	dftSumme_GewinnNetto_NAR DECIMAL(15,4),
	dftSummen_Gegeben DECIMAL(15,4),
	lHerkunft INTEGER,
	lSammelRgnOrderUp INTEGER,
	lAbschlagRgnOrderUp INTEGER,
	lProvEmpfaengerID INTEGER,
	lProvEmpfaengerVersionID INTEGER,
	dftSummen_Gewicht DECIMAL(15,4),
	lStatusPoststelle INTEGER,
	KundenNr INTEGER,
	KundenMatchcode VARCHAR(40) COLLATE NOCASE,
	Kontierung_Forderungskonto INTEGER,
	Konditionen_Waehrung INTEGER,
	Anschrift_Firma VARCHAR(80) COLLATE NOCASE,
	Anschrift_Zusatz VARCHAR(80) COLLATE NOCASE,
	Anschrift_Name VARCHAR(80) COLLATE NOCASE,
	Anschrift_Vorname VARCHAR(80) COLLATE NOCASE,
	Anschrift_Strasse VARCHAR(80) COLLATE NOCASE,
	Anschrift_HausNr VARCHAR(20) COLLATE NOCASE,
	Anschrift_Plz VARCHAR(20) COLLATE NOCASE,
	Anschrift_Ort VARCHAR(80) COLLATE NOCASE,
	Anschrift_Land VARCHAR(80) COLLATE NOCASE,
	Anschrift_Tel1 VARCHAR(40) COLLATE NOCASE,
	Anschrift_Fax VARCHAR(40) COLLATE NOCASE,
	Anschrift_Ansprech VARCHAR(80) COLLATE NOCASE,
	Anschrift_Email VARCHAR(120) COLLATE NOCASE,
	Konditionen_Zahlungsart INTEGER,
	lKostenstelleID INTEGER,
	szBearbeiter VARCHAR(40) COLLATE NOCASE,
	szKassenNr VARCHAR(40) COLLATE NOCASE,
	szFremdBelegNr VARCHAR(40) COLLATE NOCASE,
	szFremdBelegNrStorno VARCHAR(40) COLLATE NOCASE
);

-- Positionen der Belege
CREATE TABLE FK_AuftragPos (
	lNr INTEGER PRIMARY KEY,
	AuftragsNr VARCHAR(20) COLLATE NOCASE,
	AuftragsKennung INTEGER,
	LfdNr INTEGER,
	ArtikelNr VARCHAR(40) COLLATE NOCASE,
	lArtikelID INTEGER,
	WarengrpNr INTEGER,
	Artikel_Bezeichnung VARCHAR(255) COLLATE NOCASE,
	Artikel_Einheit VARCHAR(20) COLLATE NOCASE,
	Artikel_Menge DECIMAL(15,4),
	dftArtikelpreisNetto DECIMAL(15,4),
	dftArtikelpreisBrutto DECIMAL(15,4),
	Summen_netto DECIMAL(15,4),
	Summen_brutto DECIMAL(15,4),
	Summen_ust_proz DECIMAL(5,2),
	Summen_ust_gesamt DECIMAL(15,4)
);

-- Artikel. Menge_bestand: Bestand bis Lexware 2017 (ab 2018 FK_LagerBestand je Lager); System_updated: letzte Änderung
CREATE TABLE FK_Artikel (
	SheetNr INTEGER PRIMARY KEY,
	ArtikelNr VARCHAR(40) COLLATE NOCASE,
	Matchcode VARCHAR(40) COLLATE NOCASE,
	Einheit VARCHAR(20) COLLATE NOCASE,
	Gewicht DECIMAL(15,4),
	Bezeichnung VARCHAR(255) COLLATE NOCASE,
	Beschreibung VARCHAR(4000) COLLATE NOCASE,
	szKurzbezeichnung VARCHAR(80) COLLATE NOCASE,
	WarengrpNr INTEGER,
	Vk_Preisfaktor DECIMAL(15,4),
	bPreise_Brutto INTEGER,
	bStatus_lager INTEGER,
	Menge_bestand DECIMAL(15,4),
	Menge_bestellt DECIMAL(15,4),
	Menge_minbestand DECIMAL(15,4),
	fSerienChargenNr INTEGER,
	fGesperrt INTEGER,
	bKeinRohgewinn INTEGER,
	lMittlererEKBerechnung INTEGER,
	szUserdefined1 VARCHAR(255) COLLATE NOCASE,
	szUserdefined2 VARCHAR(255) COLLATE NOCASE,
	szUserdefined3 VARCHAR(255) COLLATE NOCASE,
	szUserdefined4 VARCHAR(255) COLLATE NOCASE,
	szUserdefined5 VARCHAR(255) COLLATE NOCASE,
	szUserdefined6 VARCHAR(255) COLLATE NOCASE,
	System_updated TIMESTAMP
);

-- Barcodes der Artikel (lArtikelID = FK_Artikel.SheetNr), bHauptbarcode = 1: der Hauptbarcode
CREATE TABLE FK_ArtikelBarcode (
	lID INTEGER PRIMARY KEY,
	lArtikelID INTEGER,
	szBarcode VARCHAR(40) COLLATE NOCASE,
	bHauptbarcode INTEGER DEFAULT 0
);

-- Lagerort und Mindestbestand je Artikel und Lager (ab Lexware 2018)
CREATE TABLE FK_ArtikelBestandOptionen (
	lId INTEGER PRIMARY KEY,
	lArtikelId INTEGER,
	lLagerId INTEGER,
	Lagerort VARCHAR(40) COLLATE NOCASE,
	Mindestbestand DECIMAL(15,4)
);

-- Bezugsquellen (Lieferanten) der Artikel
CREATE TABLE FK_ArtikelBezugsQ (
	ArtikelNr VARCHAR(40) COLLATE NOCASE,
	LieferantenNr INTEGER,
	Bezeichnung VARCHAR(255) COLLATE NOCASE,
	LieferPrio INTEGER,
	BestellNr VARCHAR(40) COLLATE NOCASE,
	BestellMenge_default DECIMAL(15,4),
	Ek_preis_eur DECIMAL(15,4),
	Lieferzeit INTEGER,
	dftEk_Preisfaktor DECIMAL(15,4),
	bDatanormArtikel INTEGER,
	lDatanormKatalog INTEGER,
	lDatanormOptionen INTEGER
);

-- Einstellungen des Mandanten: je Option szName (z.B. fPreiseBrutto, lWaehrung, lNaechsteLieferantenNr) bzw. lID
-- (Zahlungskonten 1200-1208) mit ihrem Wert lState
CREATE TABLE FK_Config (
	lID INTEGER,
	szName VARCHAR(60) COLLATE NOCASE,
	lState INTEGER
);

-- Dokumente
CREATE TABLE FK_Dokument (
	lID INTEGER PRIMARY KEY,
	lKennung INTEGER,
	szDokumentDateiPfad VARCHAR(255) COLLATE NOCASE,
	szUser VARCHAR(40) COLLATE NOCASE,
	szBeschreibung VARCHAR(255) COLLATE NOCASE
);

-- Freifelder (lKennung 3: Artikel)
CREATE TABLE FK_Freifelder (
	lID INTEGER PRIMARY KEY,
	lKennung INTEGER,
	lIndex INTEGER,
	szBezeichnung VARCHAR(80) COLLATE NOCASE
);

-- Kunden; bInaktiv = 1: inaktiver Kunde
CREATE TABLE FK_Kunde (
	SheetNr INTEGER PRIMARY KEY,
	KundenNr INTEGER,
	Matchcode VARCHAR(40) COLLATE NOCASE,
	Anschrift_Anrede VARCHAR(40) COLLATE NOCASE,
	Anschrift_Firma VARCHAR(80) COLLATE NOCASE,
	Anschrift_Name VARCHAR(80) COLLATE NOCASE,
	Anschrift_Vorname VARCHAR(80) COLLATE NOCASE,
	Anschrift_Strasse VARCHAR(80) COLLATE NOCASE,
	Anschrift_HausNr VARCHAR(20) COLLATE NOCASE,
	Anschrift_Plz VARCHAR(20) COLLATE NOCASE,
	Anschrift_Ort VARCHAR(80) COLLATE NOCASE,
	Anschrift_Land VARCHAR(80) COLLATE NOCASE,
	Anschrift_Tel1 VARCHAR(40) COLLATE NOCASE,
	Anschrift_Tel2 VARCHAR(40) COLLATE NOCASE,
	Anschrift_Fax VARCHAR(40) COLLATE NOCASE,
	Anschrift_Email VARCHAR(120) COLLATE NOCASE,
	UStIdNr VARCHAR(20) COLLATE NOCASE,
	bInaktiv INTEGER DEFAULT 0
);

-- Kassen: je Kasse der Arbeitsplatz (Computername), an dem sie kassiert
CREATE TABLE FK_Kasse (
	lID INTEGER PRIMARY KEY,
	szBezeichnung VARCHAR(80) COLLATE NOCASE,
	szArbeitsplatz VARCHAR(80) COLLATE NOCASE
);

-- Kassenjournal: ein Eintrag je Kassenbeleg (AuftragsKennung 16)
CREATE TABLE FK_KassenJournal (
	lNr INTEGER PRIMARY KEY,
	tsDatum TIMESTAMP,
	szKassenNr VARCHAR(40) COLLATE NOCASE,
	szAuftragsNr VARCHAR(20) COLLATE NOCASE,
	lAuftragsKennung INTEGER,
	lZahlungsart INTEGER,
	dftBetrag DECIMAL(15,4),
	szBeschreibung VARCHAR(255) COLLATE NOCASE,
	szUser VARCHAR(40) COLLATE NOCASE
);

-- Lager (ab Lexware 2018)
CREATE TABLE FK_Lager (
	lId INTEGER PRIMARY KEY,
	Name VARCHAR(80) COLLATE NOCASE,
	bInaktiv INTEGER DEFAULT 0
);

-- Bestand je Artikel (lArtikelId = FK_Artikel.SheetNr) und Lager (ab Lexware 2018)
CREATE TABLE FK_LagerBestand (
	lId INTEGER PRIMARY KEY,
	lArtikelId INTEGER,
	lLagerId INTEGER,
	Bestand DECIMAL(15,4) DEFAULT 0,
	Menge_Bestellt DECIMAL(15,4) DEFAULT 0
);

-- Lagerjournal
CREATE TABLE FK_LagerJournal (
	lNr INTEGER PRIMARY KEY,
	szArtikelNr VARCHAR(40) COLLATE NOCASE,
	lType INTEGER,
	tsAktion TIMESTAMP DEFAULT CURRENT_TIMESTAMP,
	szBeschreibung VARCHAR(255) COLLATE NOCASE,
	szAuftragNr VARCHAR(20) COLLATE NOCASE,
	lAuftragsKennung INTEGER,
	lPos INTEGER,
	dftMenge DECIMAL(15,4),
	szUser VARCHAR(40) COLLATE NOCASE,
	fSerienChargenNr INTEGER,
	dftBestand DECIMAL(15,4),
	dftBestellt DECIMAL(15,4),
	lLagerId INTEGER
);

-- Seriennummern der Lagerjournal-Einträge
CREATE TABLE FK_LagerjournalSerienNr (
	lID INTEGER PRIMARY KEY,
	lSerienNrID INTEGER,
	lLagerjournalID INTEGER,
	lMenge INTEGER,
	dftMenge DECIMAL(15,4)
);

-- Lieferanten
CREATE TABLE FK_Lieferant (
	LieferantenNr INTEGER,
	Matchcode VARCHAR(40) COLLATE NOCASE,
	Anschrift_Anrede VARCHAR(40) COLLATE NOCASE,
	Anschrift_Firma VARCHAR(80) COLLATE NOCASE,
	Anschrift_Strasse VARCHAR(80) COLLATE NOCASE,
	Anschrift_HausNr VARCHAR(20) COLLATE NOCASE,
	Anschrift_Ort VARCHAR(80) COLLATE NOCASE,
	Anschrift_PLZ VARCHAR(20) COLLATE NOCASE,
	Kontierung_KreditorenNr INTEGER,
	bKonditionen_EK_brutto INTEGER
);

-- Mengenstaffeln der Artikel
CREATE TABLE FK_Menge (
	MengenNr INTEGER,
	ArtikelNr VARCHAR(40) COLLATE NOCASE,
	Menge DECIMAL(15,4)
);

-- USt-Summen der Belege
CREATE TABLE FK_PosSum (
	AuftragsNr VARCHAR(20) COLLATE NOCASE,
	AuftragsKennung INTEGER,
	UstSatz DECIMAL(5,2),
	UstSumme DECIMAL(15,4),
	UstKonto INTEGER,
	Summe_netto DECIMAL(15,4),
	Summe_brutto DECIMAL(15,4)
);

-- Verkaufspreise je Artikel, Mengenstaffel und Preisgruppe
CREATE TABLE FK_Preismatrix (
	ArtikelNr VARCHAR(40) COLLATE NOCASE,
	MengeNr INTEGER,
	PreisgrpNr INTEGER,
	Vk_preis_eur DECIMAL(15,4)
);

-- Seriennummern der Belegpositionen
CREATE TABLE FK_SerNrAuftPos (
	lID INTEGER PRIMARY KEY,
	lAuftragsPosID INTEGER,
	szAuftragsNr VARCHAR(20) COLLATE NOCASE,
	lAuftragsKennung INTEGER,
	lSerienNrID INTEGER,
	lArtikelID INTEGER,
	dftMenge DECIMAL(15,4)
);

-- Seriennummern (lArtikelID = FK_Artikel.SheetNr)
CREATE TABLE FK_SerienNr (
	lID INTEGER PRIMARY KEY,
	lArtikelID INTEGER,
	szSerienNr VARCHAR(40) COLLATE NOCASE,
	fChargenNr INTEGER,
	dftMengeGesamt DECIMAL(15,4),
	dftMengeFrei DECIMAL(15,4),
	lLagerId INTEGER
);

-- Warengruppen; Parent 0: oberste Ebene
CREATE TABLE FK_Warengruppe (
	WarengrpNr INTEGER PRIMARY KEY,
	Parent INTEGER DEFAULT 0,
	Bezeichnung VARCHAR(80) COLLATE NOCASE,
	Bezeichnung_kurz VARCHAR(40) COLLATE NOCASE,
	Kontierung_inland INTEGER
);

-- Konten der Buchhaltung; lID_Steuer: Steuerschlüssel (LX_STEUER)
CREATE TABLE LX_KONTEN (
	lKontoNr INTEGER,
	szBezeichnung VARCHAR(80) COLLATE NOCASE,
	lID_Steuer INTEGER
);

-- Kostenstellen
CREATE TABLE LX_KOSTENSTELLE (
	lID_Kostenstelle INTEGER PRIMARY KEY,
	szBezeichnung VARCHAR(80) COLLATE NOCASE,
	szKurz VARCHAR(20) COLLATE NOCASE,
	bStillgelegt INTEGER DEFAULT 0
);

-- Steuerschlüssel mit ihrem Steuersatz in Prozent
CREATE TABLE LX_STEUER (
	lID_Steuer INTEGER PRIMARY KEY,
	dftSteuersatz DECIMAL(5,2)
);

CREATE TABLE stub_logins (
	user VARCHAR(128),
	password VARCHAR(128)
);
