namespace MivaRio
{
    public class Util
    {
        /// <summary>IS_ACTIVE of a transaction: the member removed it (0) or it is shown (1).</summary>
        public enum StatusActive
        {
            UpdatedRec = 0,
            Active = 1,
        }
    }

    /// <summary>The category (CATEGORYID) of a transaction.</summary>
    public enum transactionParentID
    {
        BalikKampung = 1,
        Panic = 2,
        Aduan = 3,
    }
}
