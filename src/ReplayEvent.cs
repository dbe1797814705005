using System;

/// <summary>
/// Bytes 0-3 hold the frame index and bytes 4-7 hold the Type as an int, both in BitConverter's
/// machine byte order.
/// </summary>
public class ReplayEvent
{
    public ReplayEvent(int frame, ReplayEvent.Type type)
    {
        this._data = new byte[8];
        Buffer.BlockCopy(BitConverter.GetBytes(frame), 0, this._data, 0, 4);
        Buffer.BlockCopy(BitConverter.GetBytes((int)type), 0, this._data, 4, 4);
    }

    public ReplayEvent(byte[] data)
    {
        this._data = new byte[8];
        Buffer.BlockCopy(data, 0, this._data, 0, 8);
    }

    public int Frame()
    {
        return BitConverter.ToInt32(this._data, 0);
    }

    public ReplayEvent.Type EventType()
    {
        return (ReplayEvent.Type)BitConverter.ToInt32(this._data, 4);
    }

    public byte[] ToByteArray()
    {
        return this._data;
    }

    public const int Size = 8;

    private byte[] _data;

    /// <summary>
    /// Saved replays store these as integers, so reordering or inserting members changes what
    /// existing data means.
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
