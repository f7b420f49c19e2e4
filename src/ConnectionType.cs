/// <summary>
/// Two choices; Enable is 0 and so is the enum's default value.
/// </summary>
public enum ConnectionType {
    Enable,
    Disable
}
