/// <summary>
/// Base view whose OnMessage does nothing until a subclass overrides it.
/// </summary>
public class View : Base, IView {
    public View() {
    }

    public virtual void OnMessage(IMessage message) {
    }
}
