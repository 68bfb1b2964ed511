namespace DortaNex.Tables
{
    /// <summary>
    /// Belegposition, der eine Seriennummer zugeordnet wird (FK_SerNrAuftPos)
    /// </summary>
    internal class ReceiptItemSerNoInfo
    {
        /// <summary>
        /// ReceiptNo and ReceiptType together select a receipt, as in the ReceiptItem filter.
        /// </summary>
        public string ReceiptItemId;
        public string ReceiptNo;
        public string ReceiptType;
    }
}
