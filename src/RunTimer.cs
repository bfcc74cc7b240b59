/// <summary>
/// The run clock as the commands get it from the dependency container: the same component as the Timer that
/// GameplayCoordinator holds.
/// </summary>
public class RunTimer : Timer
{
}
