/*
 * Holds a recorded run as per-transform lists of sampled frames plus a list of timed events, and
 * converts it to and from a JSON string. The recorder fills a fresh instance through AddSample and
 * AddEvent. FromJsonData rebuilds one whose samples and events a puppet reads for playback.
 * Samples are packed as fixed-size binary frames in Base64, one string per transform path, and
 * events are packed as one Base64 string of 8-byte records. _length tracks the longest frame list,
 * which is both the playback length and the basis for event frame stamps.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class Replay
{
    private int _version;

    private int _rate;

    /// <summary>
    /// Keyed by transform path, and each list holds one frame per sampling tick in recording order.
    /// </summary>
    private Dictionary<string, List<ReplayFrame>> _samples;

    private List<ReplayEvent> _events;

    private int _length;

    public Replay()
    {
        this._version = Database.KeyValuesDB.Get<int>(MULTIPLAYER.REPLAY_VERSION, 1);
        // Fifteen samples per second. The recorder derives its wait between samples from this, and
        // playback spaces frames 1/15 s apart.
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
        List<ReplayFrame> frames = _samples[path];
        frames.Add(sample);
        // For example, after the third sample on any path, _length becomes 3.
        _length = Math.Max(_length, frames.Count);
    }

    public void AddEvent(ReplayEvent.Type type)
    {
        // Stamps the event with the index of the latest sampled frame. With _length 3 it gets
        // frame 2, and before any sample it gets frame 0.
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
        Hashtable json = new Hashtable();
        json["Version"] = _version;
        json["Rate"] = _rate;
        json["Samples"] = SaveSamples();
        json["Events"] = SaveEvents();
        return json.toJson();
    }

    public static Replay FromJsonData(string data)
    {
        if (!string.IsNullOrEmpty(data))
        {
            Hashtable json = data.hashtableFromJson();
            if (json != null)
            {
                int version = JsonUtil.ExtractInt(json, "Version", 1, true);
                // A stored replay without "Rate" is read as 60 samples per second, not the 15 that
                // a new recording uses.
                int rate = JsonUtil.ExtractInt(json, "Rate", 60, true);
                Hashtable samples = JsonUtil.ExtractHashtable(json, "Samples", null, true);
                string events = JsonUtil.ExtractString(json, "Events", null, true);
                return new Replay(version, rate, samples, events);
            }
        }
        // Empty input, or text that does not parse to a table, gives null rather than an empty
        // replay.
        return null;
    }

    private void LoadSamples(Hashtable samples)
    {
        _samples = new Dictionary<string, List<ReplayFrame>>();
        if (samples != null)
        {
            foreach (object key in samples.Keys)
            {
                string path = key as string;
                // Non-string or empty keys are skipped.
                if (!string.IsNullOrEmpty(path))
                {
                    List<ReplayFrame> frames = new List<ReplayFrame>();
                    byte[] bytes = Convert.FromBase64String(samples[key] as string);
                    // Integer division drops a trailing partial frame, so any bytes after the last
                    // whole frame are ignored.
                    int frameCount = bytes.Length / ReplayFrame.Size;
                    byte[] frameBytes = new byte[ReplayFrame.Size];
                    for (int i = 0; i < frameCount; i++)
                    {
                        Buffer.BlockCopy(bytes, i * ReplayFrame.Size, frameBytes, 0, ReplayFrame.Size);
                        frames.Add(new ReplayFrame(frameBytes));
                    }
                    _length = Math.Max(_length, frames.Count);
                    _samples.Add(path, frames);
                }
            }
        }
    }

    private void LoadEvents(string events)
    {
        _events = new List<ReplayEvent>();
        if (!string.IsNullOrEmpty(events))
        {
            byte[] bytes = Convert.FromBase64String(events);
            // For example, 20 bytes give 2 events, and the last 4 bytes are ignored.
            int eventCount = bytes.Length / ReplayEvent.Size;
            byte[] eventBytes = new byte[ReplayEvent.Size];
            for (int i = 0; i < eventCount; i++)
            {
                Buffer.BlockCopy(bytes, i * ReplayEvent.Size, eventBytes, 0, ReplayEvent.Size);
                // Reusing eventBytes for every event works because this constructor copies the 8 bytes
                // into its own array.
                _events.Add(new ReplayEvent(eventBytes));
            }
        }
    }

    private Hashtable SaveSamples()
    {
        Hashtable samples = new Hashtable();
        foreach (string path in _samples.Keys)
        {
            samples[path] = Convert.ToBase64String(GetByteArray(_samples[path]));
        }
        return samples;
    }

    private byte[] GetByteArray(List<ReplayFrame> transformSamples)
    {
        // Frames are laid end to end with no header, which is the layout that the fixed-size
        // slicing in LoadSamples expects.
        byte[] bytes = new byte[transformSamples.Count * ReplayFrame.Size];
        int offset = 0;
        foreach (ReplayFrame replayFrame in transformSamples)
        {
            Buffer.BlockCopy(replayFrame.ToByteArray(), 0, bytes, offset, ReplayFrame.Size);
            offset += ReplayFrame.Size;
        }
        return bytes;
    }

    private string SaveEvents()
    {
        byte[] bytes = new byte[_events.Count * ReplayEvent.Size];
        int offset = 0;
        foreach (ReplayEvent replayEvent in _events)
        {
            Buffer.BlockCopy(replayEvent.ToByteArray(), 0, bytes, offset, ReplayEvent.Size);
            offset += ReplayEvent.Size;
        }
        return Convert.ToBase64String(bytes);
    }
}
