/*
 * Keeps the per-VAT-rate totals of one receipt in FK_PosSum. The constructor fixes the receipt
 * number and type as two conditions. Insert adds a row for a VAT rate not yet present, while
 * Update and Delete address the row of a given rate by adding a VAT condition to those two. Each
 * write ends with a refresh, and quoted values have their single quotes doubled by EscapeSql.
 */
using System;
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables  // FK_PosSum
{
    internal class ReceiptPosSum : AbstractTable
    {
        private const string    m_sTablePOS_SUM = "FK_PosSum";

        public const string     m_sAUFTRAGS_NR = "AuftragsNr";
        public const string     m_sAUFTRAGS_KENNUNG = "AuftragsKennung";
        public const string     m_sUST_SATZ = "UstSatz";
        public const string     m_sUST_SUMME = "UstSumme";
        public const string     m_sUST_KONTO = "UstKonto";
        public const string     m_sSUMME_NETTO = "Summe_netto";
        public const string     m_sSUMME_BRUTTO = "Summe_brutto";

        /// <summary>
        /// Kept as given and unescaped, because Insert passes them as values to RowInsert rather
        /// than building a condition string.
        /// </summary>
        private string m_sReceiptNo;
        private string m_sReceiptType;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_sReceiptNo"></param>
        /// <param name="i_sReceiptType"></param>
        public ReceiptPosSum(
            string  i_sReceiptNo
        ,   string  i_sReceiptType
        )
            : base(m_sTablePOS_SUM)
        {
            // The order matters: GetWhereVAT takes element 0 as the receipt-number condition and
            // element 1 as the receipt-type condition. E.g. receipt number 12'A gives
            // AuftragsNr='12''A'.
            m_saTableWHERE = new string[]
            {
                m_sAUFTRAGS_NR + "='" + EscapeSql(i_sReceiptNo) + "'",
                m_sAUFTRAGS_KENNUNG + "='" + EscapeSql(i_sReceiptType) + "'"
            };

            m_sReceiptNo = i_sReceiptNo;
            m_sReceiptType = i_sReceiptType;
        }

        /// <summary>
        /// doubles single quotes for use inside a SQL string literal
        /// </summary>
        /// <param name="i_sValue"></param>
        /// <returns></returns>
        private static string EscapeSql(string i_sValue)
        {
            // Null stays null; e.g. "12'A" becomes "12''A", so the quote does not end the literal.
            return i_sValue == null ? null : i_sValue.Replace("'", "''");
        }

        /// <summary>
        /// create row instance
        /// </summary>
        /// <param name="i_saData"></param>
        /// <returns></returns>
        protected override AbstractTableI CreateRowInstance(string[] i_saData)
        {
            return new ReceiptPosSumI(this, i_saData);
        }

        /// <summary>
        /// Row with the given VAT rate
        /// </summary>
        /// <param name="i_sVAT"></param>
        /// <returns></returns>
        public ReceiptPosSumI GetByVAT_Percent(string i_sVAT)
        {
            return (ReceiptPosSumI)GetByField(m_sUST_SATZ, i_sVAT);
        }

        /// <summary>
        /// Insert new receipt/pos sum record
        /// </summary>
        /// <param name="i_sVAT_Percent"></param>
        /// <param name="i_sVAT_Sum"></param>
        /// <param name="i_sAccountNo"></param>
        /// <param name="i_sSum_Net"></param>
        /// <param name="i_sSum_Gross"></param>
        /// <returns></returns>
        public bool Insert(
            string  i_sVAT_Percent
        ,   string  i_sVAT_Sum
        ,   string  i_sAccountNo
        ,   string  i_sSum_Net
        ,   string  i_sSum_Gross 
        )
        {
            bool bRet = true;

            // A rate that already has a row is not inserted again, and the method returns true
            // without writing; the totals of an existing rate can be changed through Update.
            if (this.GetByVAT_Percent(i_sVAT_Percent) == null)
            {
                string[] saKeys = new string[]
                {
                    m_sAUFTRAGS_NR
                ,   m_sAUFTRAGS_KENNUNG
                ,   m_sUST_SATZ
                ,   m_sUST_SUMME
                ,   m_sUST_KONTO
                ,   m_sSUMME_NETTO
                ,   m_sSUMME_BRUTTO
                };

                string[] saValues = new string[]
                {
                    m_sReceiptNo
                ,   m_sReceiptType
                ,   i_sVAT_Percent
                ,   i_sVAT_Sum
                ,   i_sAccountNo
                ,   i_sSum_Net
                ,   i_sSum_Gross
                };

                // bRet starts as true, so &= leaves it equal to the RowInsert result.
                bRet &= SQLAnywhereQuerys.RowInsert(m_sTablePOS_SUM, saKeys, saValues);

                // The refresh happens only inside this branch, so a rate that already existed
                // causes no refresh.
                this.Refresh(false);
            }

            return bRet;
        }

        /// <summary>
        /// Update the sums of the record with the VAT rate of i_rPosSum
        /// </summary>
        /// <param name="i_rPosSum"></param>
        /// <param name="i_sVAT_Sum"></param>
        /// <param name="i_sSum_Net"></param>
        /// <param name="i_sSum_Gross"></param>
        /// <returns></returns>
        public bool Update(
            ReceiptPosSumI  i_rPosSum
        ,   string  i_sVAT_Sum
        ,   string  i_sSum_Net
        ,   string  i_sSum_Gross
        )
        {
            string[] saKeys = new string[]
            {
                m_sUST_SUMME
            ,   m_sSUMME_NETTO
            ,   m_sSUMME_BRUTTO
            };

            string[] saValues = new string[]
            {
                i_sVAT_Sum
            ,   i_sSum_Net
            ,   i_sSum_Gross
            };

            // The row is chosen by the three conditions from GetWhereVAT: receipt number, receipt
            // type and the VAT rate of i_rPosSum. Only UstSumme, Summe_netto and Summe_brutto
            // change.
            bool bRet = SQLAnywhereQuerys.RowUpdate(m_sTablePOS_SUM, null, null, saKeys, saValues, GetWhereVAT(i_rPosSum));

            this.Refresh(false);

            return bRet;
        }

        /// <summary>
        /// Delete the record with the VAT rate of i_rPosSum
        /// </summary>
        /// <param name="i_rPosSum"></param>
        /// <returns></returns>
        public bool Delete(ReceiptPosSumI i_rPosSum)
        {
            // Delete uses the same three conditions as Update, so it addresses only the row of
            // this receipt with that VAT rate.
            bool bRet = SQLAnywhereQuerys.RowDelete(m_sTablePOS_SUM, null, null, GetWhereVAT(i_rPosSum));

            this.Refresh(false);

            return bRet;
        }

        private string[] GetWhereVAT(ReceiptPosSumI i_rPosSum)
        {
            // Reuses the constructor's conditions at positions 0 and 1 and adds the UstSatz of the
            // given row, escaped the same way; e.g. a rate of 19 gives UstSatz='19'.
            return new string[]
            {
                m_saTableWHERE[0]
            ,   m_saTableWHERE[1]
            ,   m_sUST_SATZ + "='" + EscapeSql(i_rPosSum.GetVAT_Percent()) + "'"
            };
        }
    }
}
