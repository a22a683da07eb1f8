/*
 * Holds an item's progress in percent, label and OperationResult; each value has a getter and a setter
 * that share one name and differ only by parameter.
 */
using EncryptEasy.Common;

public class ItemDetails
{
    protected int percent;
    protected string label;
    protected OperationResult result;

    public ItemDetails(int percent, string label, OperationResult result)
    {
        this.percent = percent;
        this.label = label;
        this.result = result;
    }

    public int Percent()
    {
        return percent;
    }

    public void Percent(int percent)
    {
        this.percent = percent;
    }

    public string Label()
    {
        return label;
    }

    public void Label(string label)
    {
        this.label = label;
    }

    public OperationResult Result()
    {
        return result;
    }

    public void Result(OperationResult result)
    {
        this.result = result;
    }
}
