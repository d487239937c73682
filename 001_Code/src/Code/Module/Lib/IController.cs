namespace Code.Module.Lib
{
    /// <summary>
    /// Marks a module controller.
    /// </summary>
    public interface IController
    {
    }
}
