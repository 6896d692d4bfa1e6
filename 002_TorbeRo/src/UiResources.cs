/// <summary>
/// A hidden-string table of the sign-in panels' messages, called as UiResources.A(). Its data is
/// absent, so it holds just the accessors the code calls, each returning the blank placeholder.
/// </summary>
public class UiResources
{
    private static readonly UiResources s_instance = new UiResources();

    public static UiResources A() => s_instance;

    public string L() => "________";

    public string l() => "________";

    public string M() => "________";
}
