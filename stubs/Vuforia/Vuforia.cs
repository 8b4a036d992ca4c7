// Stand-in for the Vuforia AR SDK, which these machines don't have: only the object tracker that
// BackControl stops on leaving the scan scene, and whether it still runs.
using System;

namespace Vuforia
{
    public class ObjectTracker
    {
        public bool IsActive = true;

        public void Stop()
        {
            IsActive = false;
            Console.WriteLine("object tracker stopped");
        }
    }

    public class TrackerManager
    {
        public static readonly TrackerManager Instance = new TrackerManager();
        readonly ObjectTracker tracker = new ObjectTracker();

        public T GetTracker<T>() where T : class => tracker as T;
    }
}
