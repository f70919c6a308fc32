namespace LORLEDOR.DataStructures.Database
{
    /// <summary>
    /// A channel as stored in the database.
    /// </summary>
    public class Channel
    {
    }
}
