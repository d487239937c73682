namespace Telepathy
{
    /// <summary>
    /// The fields are readonly, so a message is fixed once built. Copies share the same data array.
    /// </summary>
    public struct Message
    {
        // all events in one struct to avoid allocations.
        public readonly int connectionId;
        public readonly EventType eventType;

        // the data (if any)
        public readonly byte[] data;

        public Message(int connectionId, EventType eventType, byte[] data)
        {
            this.connectionId = connectionId;
            this.eventType = eventType;
            this.data = data;
        }
    }
}
