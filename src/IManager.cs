/// <summary>
/// Marks a manager registered on AppFacade.
/// </summary>
public interface IManager
{
}
