/// <summary>
/// Holds a machine table's column count, set at construction.
/// </summary>
public class MachineTableDimensions
{
	public int numOfColumns;

	public MachineTableDimensions(int numOfColumns)
	{
		this.numOfColumns = numOfColumns;
	}
}
