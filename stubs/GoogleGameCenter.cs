// Stand-in for Google Play Games services: writes a line with the achievement id or the score.
using System;

public class GoogleGameCenter
{
    public static GoogleGameCenter Instance = new GoogleGameCenter();

    public static void unlockAchievement(string id)
    {
        Console.WriteLine("Achievement: " + id);
    }

    public void OnGPSSubmitScoreClicked(int score)
    {
        Console.WriteLine("Score: " + score);
    }
}
