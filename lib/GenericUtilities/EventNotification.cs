namespace GenericUtilities
{
    /// <summary>
    /// Callback that a control or a library class raises to tell its client something: cmd names
    /// what happened and data carries its payload. The result is the client's answer.
    /// </summary>
    public delegate object EventNotification(object cmd, object data);
}
