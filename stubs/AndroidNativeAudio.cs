// Stand-in for the Android Native Audio plugin: no sound; ids are counted so callers get distinct values.
public class AndroidNativeAudio
{
    static int files, streams;
    static AndroidNativeAudio() => UnityEngine.EngineHost.OnReset += () => files = streams = 0;

    public static void makePool(int maxStreams) { }
    public static int load(string audioFile) => ++files;
    public static int play(int fileID, float leftVolume, float rightVolume, int priority, int loop, float rate) => ++streams;
}
