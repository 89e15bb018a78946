// Stand-in for the store's rating prompt: it prints each event that it is told of.
using UnityEngine;

public class RatingSystem
{
    public static readonly RatingSystem Instance = new RatingSystem();

    public void EventDidOccur(string eventName) => Debug.Log("RatingSystem: " + eventName);
}
