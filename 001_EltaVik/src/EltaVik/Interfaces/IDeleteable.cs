namespace EltaVik.Interfaces
{
    /// <summary>
    /// Marks an entity whose records may be deleted from the generic manager.
    /// </summary>
    public interface IDeleteable
    {
    }

    /// <summary>
    /// Marks an entity whose records may be edited and saved from the generic manager.
    /// </summary>
    public interface IUpdateable
    {
    }
}
