/// <summary>
/// Contract for objects that reset their own state when Replay is called.
/// </summary>
public interface IRestart
{
	void Replay();
}
