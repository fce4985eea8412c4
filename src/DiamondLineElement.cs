/// <summary>
/// Holds one record: a line number plus three integers and three strings, all fixed by the full
/// constructor; afterwards only the line can change, through its public field or setLine.
/// </summary>
public class DiamondLineElement
{
    /// <summary>
    /// Public as well as exposed through getLine and setLine, so it can be read or written either
    /// way.
    /// </summary>
    public int line;
    private int num1;
    private int num2;
    private int num3;
    private string vNum1;
    private string vNum2;
    private string vNum3;

    public DiamondLineElement(int _line, int _num1, int _num2, int _num3, string _vNum1, string _vNum2, string _vNum3)
    {
        line = _line;
        num1 = _num1;
        num2 = _num2;
        num3 = _num3;
        vNum1 = _vNum1;
        vNum2 = _vNum2;
        vNum3 = _vNum3;
    }

    /// <summary>
    /// Leaves line and the integers at 0 and the strings null; only line can be set later.
    /// </summary>
    public DiamondLineElement()
    {
    }

    public int getLine()
    {
        return this.line;
    }

    public void setLine(int line)
    {
        this.line = line;
    }

    public int getNum1()
    {
        return this.num1;
    }

    public int getNum2()
    {
        return this.num2;
    }

    public int getNum3()
    {
        return this.num3;
    }

    public string getvNum1()
    {
        return this.vNum1;
    }

    public string getvNum2()
    {
        return this.vNum2;
    }

    public string getvNum3()
    {
        return this.vNum3;
    }
}
