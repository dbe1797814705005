/*
 * Packs one replay event into 8 bytes: the frame index as an int at offset 0 and the event type as
 * an int at offset 4, in BitConverter's machine byte order.
 */
using System;

public class ReplayEvent
{
    public ReplayEvent(int frame, ReplayEvent.Type type)
    {
        _data = new byte[Size];
        Buffer.BlockCopy(BitConverter.GetBytes(frame), 0, _data, 0, 4);
        Buffer.BlockCopy(BitConverter.GetBytes((int)type), 0, _data, 4, 4);
    }

    public ReplayEvent(byte[] data)
    {
        _data = new byte[Size];
        Buffer.BlockCopy(data, 0, _data, 0, Size);
    }

    public int Frame()
    {
        return BitConverter.ToInt32(_data, 0);
    }

    public ReplayEvent.Type EventType()
    {
        return (ReplayEvent.Type)BitConverter.ToInt32(_data, 4);
    }

    public byte[] ToByteArray()
    {
        // Returns the internal array, not a copy.
        return _data;
    }

    public const int Size = 8;

    private byte[] _data;

    /// <summary>
    /// Types are saved as integers, so reordering members changes how stored replays are read.
    /// </summary>
    public enum Type
    {
        overdriveStart,
        overdriveStop,
        slamStart,
        slamEnd,
        forceItemStart,
        forceItemStop,
        mineItem,
        crash
    }
}
