/// <summary>
/// Contract for an item that performs its effect through UseItem.
/// </summary>
public interface IUsable {
	void UseItem();
}
