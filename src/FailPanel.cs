/// <summary>
/// A bare panel whose only state is the failure count.
/// </summary>
public class FailPanel : Panel {
	public int failNums;
}
