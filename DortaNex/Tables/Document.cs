/*
 * Reads and writes rows of the FK_Dokument table. Each loaded row becomes a DocumentI through
 * CreateRowInstance, and GetAll and GetByField on the base table return those rows. The ID-array
 * constructor limits loading to the listed IDs. Insert first looks a document up by description.
 * If one exists, it overwrites that document's path and user. Otherwise it starts one above the
 * current maximum ID and tries up to 100 consecutive IDs until an insert succeeds, refreshing the
 * cached rows after each write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
	class Document
		: AbstractTable
	{
		private const string m_sTableDOKUMENT = "FK_Dokument";
		public const string m_sDOKUMENT_ID = "lID";
		public const string m_sBESCHREIBUNG = "szBeschreibung";

		public Document() : base( m_sTableDOKUMENT ) { }
		public Document( string[] i_saIDs ) : base( m_sTableDOKUMENT )
		{
			m_saTableWHERE = new string[ 1 ];

			// Each ID is put in single quotes with embedded quotes doubled, and null becomes
			// empty; {"5","O'B"} gives lID IN ('5', 'O''B'). An empty array gives 1=0, so no rows
			// load instead of all rows.
			if ( i_saIDs.Length > 0 )
				m_saTableWHERE[ 0 ] = m_sDOKUMENT_ID + " IN (" + String.Join( ", ", i_saIDs.Select( sID => "'" + ( sID ?? "" ).Replace( "'", "''" ) + "'" ).ToArray() ) + ")";
			else
				m_saTableWHERE[ 0 ] = "1=0";
		}

		protected override AbstractTableI CreateRowInstance( string[] i_saData )
		{
			return new DocumentI( this, i_saData );
		}

		public string[] GetAllDescriptions()
		{
			List<AbstractTableI> rAbstractTableItemList = GetAll();
			List<string> rItemList = new List<string>();
			if ( rAbstractTableItemList != null )
			{
				// The cast relies on every row from GetAll being a DocumentI, which
				// CreateRowInstance guarantees.
				foreach( DocumentI rItem in rAbstractTableItemList )
				{
					string sDescription = rItem.GetDescription();
					rItemList.Add( sDescription );
				}
			}
			return rItemList.ToArray();
		}

		public DocumentI GetByID( string i_sID )
		{
			return (DocumentI)GetByField( m_sDOKUMENT_ID, i_sID, null );
		}
		public DocumentI GetByDescription( string i_sDescription ) //...oder null, falls nicht vorhanden.
		{
			return (DocumentI)GetByField( m_sBESCHREIBUNG, i_sDescription, null );
		}

		/// <summary>
		/// io_sNewID keeps "-1" when none of the 100 candidate IDs can be inserted, and the method
		/// then returns false.
		/// </summary>
		public bool Insert( string i_sDescription, string i_sPath, out string io_sNewID )
		{
			io_sNewID = "-1";
			DocumentI rT_DocumentI = GetByDescription( i_sDescription );
			if ( rT_DocumentI == null )
			{
				// The candidate starts one above the current maximum ID. A sum below 1, such as a
				// maximum of -1 giving 0, is raised to 1.
				int i = SQLAnywhereQuerys.GetMaxID( m_sTableDOKUMENT, m_sDOKUMENT_ID ) + 1;
				if ( i < 1 ) i = 1;
				String sID_Upper = i.ToString();
				for ( int ii = 0 ; ii < 100 ; ii++ ) //...100 Versuche für eine freie ID
				{
					// A taken ID or a failed insert moves on to the next number; with a maximum of
					// 7 the loop tries 8 up to 107.
					if ( !xLx.DocumentExistsByID( sID_Upper ) )
					{
						string[] sColumnNames = { m_sDOKUMENT_ID, "lKennung", "szDokumentDateiPfad", "szUser", m_sBESCHREIBUNG };
						string[] sValues = { i.ToString(), "1", i_sPath, "Supervisor", i_sDescription };
						bool b = SQLAnywhereQuerys.RowInsert( m_sTableDOKUMENT, sColumnNames, sValues );
						// Refresh runs whether or not the insert worked, so later lookups see the
						// table's current rows.
						Refresh();
						if ( b )
						{
							io_sNewID = i.ToString();
							break;
						}
					}
					i++;
					sID_Upper = i.ToString();
				}
			}
			else
			{
				// An existing description keeps its ID; only the file path and user are
				// overwritten, and a failed update returns false.
				io_sNewID = rT_DocumentI.GetDocumentID();
				string[] sColumnNames = { "szDokumentDateiPfad", "szUser" };
				string[] sValues = { i_sPath, "Supervisor" };
				bool b = SQLAnywhereQuerys.RowUpdate( m_sTableDOKUMENT, m_sDOKUMENT_ID, io_sNewID, sColumnNames, sValues );
				Refresh();
				if ( !b ) return false;
			}
			return io_sNewID != "-1";
		}
	}

	class DocumentI
		: AbstractTableI
	{
		public DocumentI( Document i_rDocument, string[] i_saData ) : base( i_rDocument, i_saData )
		{
		}

		public string GetDocumentID()
		{
			return GetFieldValue( Document.m_sDOKUMENT_ID );
		}
		public string GetDescription()
		{
			return GetFieldValue( Document.m_sBESCHREIBUNG );
		}
	}
}
