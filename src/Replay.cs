using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds one recorded run: lists of 12-byte frames keyed by transform path, plus 8-byte events
/// stamped with a sample index. _length is the longest list, and playback uses it as the frame
/// count.
/// </summary>
public class Replay
{
    private int _version;

    private int _rate;

    private Dictionary<string, List<ReplayFrame>> _samples;

    private List<ReplayEvent> _events;

    private int _length;

    public Replay()
    {
        this._version = Database.KeyValuesDB.Get<int>(MULTIPLAYER.REPLAY_VERSION, 1);
        // Samples per second. ReplayRecorder spaces samples by the physics rate divided by this,
        // e.g. 60 / 15 = 4 fixed steps.
        this._rate = 15;
        this._samples = new Dictionary<string, List<ReplayFrame>>();
        this._events = new List<ReplayEvent>();
    }

    private Replay(int version, int rate, Hashtable samples, string events)
    {
        this._version = version;
        this._rate = rate;
        this.LoadSamples(samples);
        this.LoadEvents(events);
    }

    public int Version()
    {
        return _version;
    }

    public int Rate()
    {
        return _rate;
    }

    public void AddSample(string path, ReplayFrame sample)
    {
        if (!_samples.ContainsKey(path))
        {
            _samples.Add(path, new List<ReplayFrame>());
        }
        List<ReplayFrame> list = _samples[path];
        list.Add(sample);
        // Paths can hold different numbers of samples, so the length follows the longest list.
        _length = Math.Max(_length, list.Count);
    }

    public void AddEvent(ReplayEvent.Type type)
    {
        // Stamps the event with the index of the latest sample. After three samples it is frame 2,
        // and before any sample it is frame 0.
        int frame = Math.Max(0, _length - 1);
        _events.Add(new ReplayEvent(frame, type));
    }

    public Dictionary<string, List<ReplayFrame>> GetSamples()
    {
        return _samples;
    }

    public List<ReplayEvent> GetEvents()
    {
        return _events;
    }

    public int GetLength()
    {
        return _length;
    }

    public string ToJsonData()
    {
        Hashtable hashtable = new Hashtable();
        hashtable["Version"] = _version;
        hashtable["Rate"] = _rate;
        hashtable["Samples"] = SaveSamples();
        hashtable["Events"] = SaveEvents();
        return MiniJsonExtensions.toJson(hashtable);
    }

    public static Replay FromJsonData(string data)
    {
        if (!string.IsNullOrEmpty(data))
        {
            Hashtable hashtable = MiniJsonExtensions.hashtableFromJson(data);
            if (hashtable != null)
            {
                int version = JsonUtil.ExtractInt(hashtable, "Version", 1, true);
                // A stored replay without Rate plays at 60 samples per second, while new
                // recordings use 15.
                int rate = JsonUtil.ExtractInt(hashtable, "Rate", 60, true);
                Hashtable samples = JsonUtil.ExtractHashtable(hashtable, "Samples", null, true);
                string events = JsonUtil.ExtractString(hashtable, "Events", null, true);
                return new Replay(version, rate, samples, events);
            }
        }
        // Null or empty data, or JSON that does not parse to an object, gives null.
        return null;
    }

    private void LoadSamples(Hashtable ht)
    {
        _samples = new Dictionary<string, List<ReplayFrame>>();
        if (ht != null)
        {
            foreach (object obj in ht.Keys)
            {
                string text = obj as string;
                if (!string.IsNullOrEmpty(text))
                {
                    List<ReplayFrame> list = new List<ReplayFrame>();
                    byte[] byteArray = Convert.FromBase64String(ht[obj] as string);
                    // Frames are 12 bytes each, and trailing bytes short of a full frame are
                    // dropped, e.g. 30 bytes give 2 frames. Invalid Base64 throws here and is not
                    // caught.
                    int num = byteArray.Length / 12;
                    byte[] array = new byte[12];
                    for (int i = 0; i < num; i++)
                    {
                        Buffer.BlockCopy(byteArray, i * 12, array, 0, 12);
                        list.Add(new ReplayFrame(array));
                    }
                    _length = Math.Max(_length, list.Count);
                    _samples.Add(text, list);
                }
            }
        }
    }

    private void LoadEvents(string s)
    {
        _events = new List<ReplayEvent>();
        if (!string.IsNullOrEmpty(s))
        {
            byte[] array = Convert.FromBase64String(s);
            int num = array.Length / 8;
            byte[] array2 = new byte[8];
            for (int i = 0; i < num; i++)
            {
                Buffer.BlockCopy(array, i * 8, array2, 0, 8);
                // Reusing array2 for every event works because this constructor copies the 8 bytes
                // into its own array.
                _events.Add(new ReplayEvent(array2));
            }
        }
    }

    private Hashtable SaveSamples()
    {
        Hashtable hashtable = new Hashtable();
        foreach (string text in _samples.Keys)
        {
            byte[] byteArray = GetByteArray(_samples[text]);
            hashtable[text] = Convert.ToBase64String(byteArray);
        }
        return hashtable;
    }

    private byte[] GetByteArray(List<ReplayFrame> transformSamples)
    {
        int count = transformSamples.Count;
        // Frames are written back to back in list order, e.g. 3 frames take 36 bytes.
        byte[] array = new byte[count * 12];
        int num = 0;
        foreach (ReplayFrame replayFrame in transformSamples)
        {
            Buffer.BlockCopy(replayFrame.ToByteArray(), 0, array, num, 12);
            num += 12;
        }
        return array;
    }

    /// <summary>
    /// Events become one Base64 string of 8-byte records. With no events it is an empty string,
    /// which LoadEvents reads back as no events.
    /// </summary>
    private string SaveEvents()
    {
        int count = _events.Count;
        byte[] array = new byte[count * 8];
        int num = 0;
        foreach (ReplayEvent replayEvent in _events)
        {
            Buffer.BlockCopy(replayEvent.ToByteArray(), 0, array, num, 8);
            num += 8;
        }
        return Convert.ToBase64String(array);
    }
}
