namespace zenteVo
{
    /// <summary>
    /// The per-window work object that MainWindow holds for its lifetime; it carries no state of its own.
    /// </summary>
    internal class Mainwork
    {
    }
}
