/*
 * Handles the serial numbers of one article in FK_SerienNr, with the constructor limiting rows to
 * that article ID. GetAllNumber_Free lists serial numbers with their free amount. Check validates
 * a serial number for a sale or a return and, unless only testing, books it: UpdateAmount changes
 * the free amount, then StockJournalSerial and ReceiptItemSerNo each get a row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaNex.SQLAnywhere;
using DortaNex;

namespace DortaNex.Tables  // FK_SerienNr
{
    internal class SerialNumber : AbstractTable
    {
         /// <summary>
        /// Name of Table
        /// </summary>
        private const string    m_sTableSERIEN_NR   = "FK_SerienNr";

        /// <summary>
        /// Table cols of FK_SerienNr
        /// </summary>
        public const string     m_sID               = "lID";
        public const string     m_sARTIKEL_ID       = "lArtikelID";
        public const string     m_sSERIEN_NR        = "szSerienNr";
        public const string     m_sCHARGEN_NR       = "fChargenNr";
        public const string     m_sMENGE_GESAMT     = "dftMengeGesamt";
        public const string     m_sMENGE_FREI       = "dftMengeFrei";
        public const string     m_sLAGER_ID         = "lLagerId";

        /// <summary>
        /// Constructor
        /// </summary>
        public SerialNumber(string i_sArticleID)
            : base(m_sTableSERIEN_NR)
        {
            // The article ID is quoted as text with single quotes doubled; e.g. 4711 gives
            // lArtikelID='4711'.
            m_saTableWHERE = new string[] 
            {
                m_sARTIKEL_ID + "='" + EscapeSql(i_sArticleID) + "'"
            };
        }

        /// <summary>
        /// doubles single quotes for use inside a SQL string literal
        /// </summary>
        /// <param name="i_sValue"></param>
        /// <returns></returns>
        private static string EscapeSql(string i_sValue)
        {
            // Null stays null; every single quote is doubled so it stays inside the literal.
            return i_sValue == null ? null : i_sValue.Replace("'", "''");
        }

        /// <summary>
        /// create row instance
        /// </summary>
        /// <param name="i_saData"></param>
        /// <returns></returns>
        protected override AbstractTableI CreateRowInstance(string[] i_saData)
        {
            return new SerialNumberI(this, i_saData);
        }

        /// <summary>
        /// Serial numbers with their free amount
        /// </summary>
        /// <param name="i_bOnlyFree"></param>
        /// <returns></returns>
        public KeyValuePair<string, string>[] GetAllNumber_Free(bool i_bOnlyFree)
        {
            List<AbstractTableI>                rL_Tables   = GetAll();
            List<KeyValuePair<string, string>>  rL_Subject  = new List<KeyValuePair<string, string>>();

            // When GetAll yields null, an empty array is returned.
            if (rL_Tables != null)
            {
                foreach (SerialNumberI rT in rL_Tables)
                {
                    string  sSerialNo   = rT.GetSerialNo();
                    string  sFree       = rT.GetAmountFree();
                    Decimal fltFree     = xLx.String2Decimal(sFree);
                    // With i_bOnlyFree false, every row is kept. With true, only rows whose free
                    // amount converts to more than zero are kept; e.g. "2" is listed and "0" is
                    // not. The pair value stays the original text, not the converted number.
                    if(i_bOnlyFree == false || fltFree > 0)
                    {
                        rL_Subject.Add(
                            new KeyValuePair<string, string>(
                                sSerialNo,
                                sFree
                            )
                        );
                    }
                }
            }
            return rL_Subject.ToArray();
        }

        /// <summary>
        /// Row with the given serial number
        /// </summary>
        /// <param name="i_sSerialNo"></param>
        /// <returns></returns>
        public SerialNumberI GetBySerialNo(string i_sSerialNo)
        {
            return (SerialNumberI)GetByField(m_sSERIEN_NR, i_sSerialNo);
        }

        /// <summary>
        /// Checks a serial number and books it unless only testing
        /// </summary>
        /// <param name="i_sArticleNo"></param>
        /// <param name="i_sSerialNo"></param>
        /// <param name="i_sAmount"></param>
        /// <param name="i_bTestOnly"></param>
        /// <param name="i_sStockJournalID"></param>
        /// <param name="i_rReceipItemSerNoInfo"></param>
        public void Check(
            string                  i_sArticleNo
        ,   string                  i_sSerialNo
        ,   string                  i_sAmount
        ,   bool                    i_bTestOnly = true
        ,   string                  i_sStockJournalID = null
        ,   ReceiptItemSerNoInfo    i_rReceipItemSerNoInfo = null
        )
        {
            // The sign is taken first because every exception below reports whether the amount was
            // positive. A zero amount counts as not positive.
            bool    bPositiveAmount = xLx.String2Decimal(i_sAmount) > 0 ? true : false;
            if (
                i_sSerialNo == null
                || i_sSerialNo == ""
                )
            {
                throw new ChangeSerialException(
                    "Artikel Nr: " + i_sArticleNo + "\nEs wurde keine Seriennummer erfasst!"
                ,   i_sArticleNo
                ,   i_sSerialNo
                ,   bPositiveAmount
                );
            }
            SerialNumberI       rSerial     = GetBySerialNo(i_sSerialNo);
            if(rSerial == null)
            {
                throw new ChangeSerialException(
                    "Artikel Nr: " + i_sArticleNo + "\nSeriennummer fehlt in Lexware: " + i_sSerialNo
                ,   i_sArticleNo
                ,   i_sSerialNo
                ,   bPositiveAmount
                );
            }

            // From database version 18 on, the serial's lLagerId must equal the stock ID from
            // xLx.GetStockId2018; older versions skip this comparison.
            if(xLx.GetLX_DB_VERSION_INT() >= 18 && rSerial.GetStockId2018() != xLx.GetStockId2018())
            {
                throw new ChangeSerialException(
                    "Artikel Nr: " + i_sArticleNo + "\nSeriennummer nicht im Kassenlager: " + i_sSerialNo
                ,   i_sArticleNo
                ,   i_sSerialNo
                ,   bPositiveAmount
                );
            }

            // Only positive amounts need enough free amount, so a negative amount skips this test.
            // E.g. with a free amount of 1, an amount of 2 throws, 1 passes, and -1 is never
            // compared.
            if (bPositiveAmount == true)
            { 
                Decimal fltFree     = xLx.String2Decimal(rSerial.GetAmountFree());
                Decimal fltSold     = xLx.String2Decimal(i_sAmount);
                if(fltFree < fltSold)
                {
                    throw new ChangeSerialException(
                        "Artikel Nr: " + i_sArticleNo + "\nSeriennummer bereits verbraucht: " + i_sSerialNo + "\nMenge verfügbar: " + fltFree + "\nMenge verkauft: " + fltSold
                    ,   i_sArticleNo
                    ,   i_sSerialNo
                    ,   bPositiveAmount
                    );
                }
            }
            // With the default i_bTestOnly of true nothing is written, so the call is only a
            // validation. When booking, the free amount is changed first, then the stock journal
            // row with i_sStockJournalID is added, then the receipt item link, which reads
            // rSerial's ID and article ID.
            if (i_bTestOnly == false)
            {
                UpdateAmount(rSerial, i_sAmount);
                StockJournalSerial.GetInstance().Insert(rSerial, i_sStockJournalID, i_sAmount);
                ReceiptItemSerNo.GetInstance().Insert(i_rReceipItemSerNoInfo, rSerial, i_sAmount);
            }
        }

        /// <summary>
        /// update amount of matching serial no.
        /// </summary>
        /// <param name="i_rSerialNumber"></param>
        /// <param name="i_sAmount"></param>
        public bool UpdateAmount(SerialNumberI i_rSerialNumber, string i_sAmount)
        {
            // A null row leaves the table unchanged, and the method returns true either way.
            if (i_rSerialNumber != null)
            {
                string sOperation = "-";    // -i_sAmount
                Decimal fltAmount   = xLx.String2Decimal(i_sAmount);
                // The sign picks the operator, so the number written is never negative. An amount
                // of 2 gives "dftMengeFrei-2", lowering the free amount; an amount of -3 gives
                // "dftMengeFrei+3", raising it.
                if (fltAmount < 0)
                {
                    sOperation = "+";       // +i_sAmount <-> -i_sAmount
                    fltAmount *= -1;
                }
                i_sAmount = xLx.Decimal2String(fltAmount);
                string[] saKeys = new string[]
                {
                    m_sMENGE_FREI
                };

                // The value is an expression built on the column itself, not a number computed
                // here, so the change is made relative to the stored free amount.
                string[] saValues = new string[]
                {
                    m_sMENGE_FREI + sOperation + i_sAmount
                };

                SQLAnywhereQuerys.RowUpdateExpr(m_sTableSERIEN_NR, m_sID, i_rSerialNumber.GetID(), saKeys, saValues);
                this.Refresh(false);
            }
            return true;
        }
    }
}
