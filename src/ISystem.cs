/// <summary>
/// Contract for a subsystem that can be started and shut down and that reports a float progress
/// value.
/// </summary>
public interface ISystem{
	float progress{get;}
	void StartSystem();
	void ShutdownSystem();
}
