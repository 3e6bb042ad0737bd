/// <summary>
/// A unit of shatter work, carried out by calling Run.
/// </summary>
public interface IShatterTask
{
	void Run();
}
