namespace CalsaLio.Windows
{
    /// <summary>Each call starts the animation and returns its duration in seconds.</summary>
    public interface IWindowAnimation
    {
        float Show();
        float Hide();
    }
}
