/// <summary>
/// Exposes one integer constant, VERSION, whose value is twelve.
/// </summary>
class ArduinoFW
{
    public const int VERSION = 12;
}
