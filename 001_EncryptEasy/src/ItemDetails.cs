/*
 * Holds an item's number, label and owning OperationResult; each value has a getter and a setter
 * that share one name and differ only by parameter.
 */
using EncryptEasy.Common;

public class ItemDetails
{
    protected int id;
    protected string label;
    protected OperationResult parent;

    public ItemDetails(int id, string label, OperationResult parent)
    {
        this.id = id;
        this.label = label;
        this.parent = parent;
    }

    public int Id()
    {
        return id;
    }

    public void Id(int id)
    {
        this.id = id;
    }

    public string Label()
    {
        return label;
    }

    public void Label(string label)
    {
        this.label = label;
    }

    public OperationResult Parent()
    {
        return parent;
    }

    public void Parent(OperationResult parent)
    {
        this.parent = parent;
    }
}
