// Stand-in for the Google VR SDK's GvrViewer: only the Cardboard viewer's button.
public class GvrViewer
{
    public static GvrViewer Instance { get; } = new GvrViewer();

    /// <summary>
    /// True for the frame in which the host presses the viewer's button; the player loop clears it.
    /// </summary>
    public bool Triggered;
}
