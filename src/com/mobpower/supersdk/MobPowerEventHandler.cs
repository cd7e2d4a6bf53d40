namespace com.mobpower.supersdk
{
    /// <summary>
    /// A MobPower SDK event: the message the Java side sent, JSON or an error text.
    /// </summary>
    public delegate void MobPowerEventHandler(string message);
}
