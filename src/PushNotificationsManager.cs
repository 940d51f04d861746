/*
 * Static helpers for Parse push channels and Android local notifications. Adding or removing one
 * channel first checks the current installation's channel list and swallows any exception thrown
 * synchronously. The ranking method rebuilds the four ranking channels from
 * GameManager.PlayerRank. ProcessLocalPushNotifications picks a story line by chapter and scene,
 * cancels every scheduled local notification, then schedules the line one day ahead if one
 * matched.
 */
using UnityEngine;
using System;
using Parse;

public static class PushNotificationsManager
{
    /// <summary>
    /// 86400. Multiplying by days in int overflows past 24855 days.
    /// </summary>
    private const int secondsPerDay = 24 * 60 * 60;

    // Parse
    public static void AddParseChannel(string channel)
    {
        // SubscribeAsync is not awaited, so only exceptions thrown before it returns reach this
        // catch. A null Channels list counts as not subscribed.
        try {
            if (ParseInstallation.CurrentInstallation.Channels == null || !ParseInstallation.CurrentInstallation.Channels.Contains(channel)) {
                ParsePush.SubscribeAsync(channel);
            }
        }
        catch (Exception) {}
    }

    /// <summary>
    /// Clears all four ranking channels, then re-adds them from GameManager.PlayerRank using
    /// overlapping thresholds. Rank 25 joins the GREATER_THAN_20, _10 and _2 channels. Rank 5 joins
    /// only _2, and any rank of 1 or lower joins only TOP_ONE.
    /// </summary>
    public static void AddParseChannelRanking(int ranking)
    {
        RemoveParseChannel("RANKING_GREATER_THAN_20");
        RemoveParseChannel("RANKING_GREATER_THAN_10");
        RemoveParseChannel("RANKING_GREATER_THAN_2");
        RemoveParseChannel("RANKING_TOP_ONE");

        if (GameManager.PlayerRank >= 20)
        {
            AddParseChannel("RANKING_GREATER_THAN_20");
        }

        if (GameManager.PlayerRank >= 10)
        {
            AddParseChannel("RANKING_GREATER_THAN_10");
        }

        if (GameManager.PlayerRank >= 2)
        {
            AddParseChannel("RANKING_GREATER_THAN_2");
        }

        if (GameManager.PlayerRank <= 1)
        {
            AddParseChannel("RANKING_TOP_ONE");
        }
    }
    
    public static void RemoveParseChannel(string channel)
    {
        try {
            // Unsubscribes only when the channel is listed, so removing an absent channel or a
            // null list does nothing.
            if (ParseInstallation.CurrentInstallation.Channels != null && ParseInstallation.CurrentInstallation.Channels.Contains(channel)) {
                ParsePush.UnsubscribeAsync(channel);
            }
        }
        catch (Exception) {}
    }

    public static void RemoveAllParseChannels()
    {
        // Returns quietly when there is no installation or no channel list. Otherwise every listed
        // channel is unsubscribed in one call.
        if (ParseInstallation.CurrentInstallation == null) return;

        var installation = ParseInstallation.CurrentInstallation;
        var channels = installation.Channels;
        if (channels == null) return;

        ParsePush.UnsubscribeAsync(channels);
    }

    // Local Push
    public static void ScheduleLocalPush(string title, string message, int days)
    {
        // Days become a delay in seconds: 3 days gives 259200.
        SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(title, message, (secondsPerDay * days));
    }

    public static void ScheduleLocalPush(string message, int days)
    {
        // Same scheduling as the three-argument overload, with the fixed title "RTR".
        SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification("RTR", message, (secondsPerDay * days));
    }

    public static void CancelAllLocalNotifications()
    {
        SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications();
    }

    /// <summary>
    /// Chapters are checked independently, but no chapter and scene pair matches twice, so at most
    /// one line is chosen. Pairs without a line, such as any scene 3 or chapter 6 scene 4, leave
    /// the message empty.
    /// </summary>
    public static void ProcessLocalPushNotifications()
    {
        string message = string.Empty;

        if (GameManager.Chapter == 1)
        {
            if (GameManager.Scene == 1)
            {
                message = "I saw how my family was murdered and couldn’t do anything… Lets go back to training and then we can kill them all!!";
            }
            if (GameManager.Scene == 2)
            {
                message = "Novicius, that’s how are called Gladiator apprentices, aren’t we brave enough to finish our training?";
            }
            if (GameManager.Scene == 4)
            {
                message = "We are one step closer to finish our Gladiator’s training, are we afraid to die at the Coliseums? No we must fight!";
            }
        }
        if (GameManager.Chapter == 2)
        {
            if (GameManager.Scene == 1)
            {
                message = "Gladiator… we can’t be called like that if we just gave up, lets go back to the Coliseum and show them who we are!";
            }
            if (GameManager.Scene == 4)
            {
                message = "Do you remember that Lion we couldn’t beat? Is still devouring our allies, aren’t we going to stop him?";
            }
        }
        if (GameManager.Chapter == 3)
        {
            if (GameManager.Scene == 1)
            {
                message = "Gladiator… we can’t be called like that if we just gave up, lets go back to the Coliseum and show them who we are!";
            }
            if (GameManager.Scene == 4)
            {
                message = "One last fight and we will get our freedom, what are we waiting for?!";
            }
        }
        if (GameManager.Chapter == 4)
        {
            if (GameManager.Scene == 1)
            {
                message = "We just got our freedom, are we going to stop here? Lets start my revenge!";
            }
            if (GameManager.Scene == 4)
            {
                message = "We are still crossing the desert, we can’t stop here, we are going to die!";
            }
        }
        if (GameManager.Chapter == 5)
        {
            if (GameManager.Scene == 1)
            {
                message = "Im back at home, the village seems to be taken by soldiers! ";
            }
            if (GameManager.Scene == 4)
            {
                message = "That moron we were fighting is the one who took me out of the village… He must die!!";
            }
        }
        if (GameManager.Chapter == 6 && GameManager.Scene == 1)
        {
            message = "I can see a base camp from here, is not too far we should get there as soon as possible.";
        }
        if (GameManager.Chapter == 7 && GameManager.Scene == 1)
        {
            message = "We are at one of their bases, why aren’t we cutting out their throats?";
        }
        if (GameManager.Chapter == 8)
        {
            if (GameManager.Scene == 1)
            {
                message = "I can see a forest right ahead, better be aware could be an ambush.";
            }
            if (GameManager.Scene == 4)
            {
                message = "We must get out of the forest!";
            }
        }
        if (GameManager.Chapter == 9)
        {
            if (GameManager.Scene == 1)
            {
                message = "How will be able to cross that river? Lets get there and see if there is a way.";
            }
            if (GameManager.Scene == 4)
            {
                message = "Throw all their bloody bodies into the river until make it red!";
            }
        }
        if (GameManager.Chapter == 10 && GameManager.Scene == 1)
        {
            message = "That’s a cave, lets get through there! we are now near the parliament.";
        }
        if (GameManager.Chapter == 11)
        {
            if (GameManager.Scene == 1)
            {
                message = "Who may be the leader of this cowardly army hiding in the dark.";
            }
            if (GameManager.Scene == 4)
            {
                message = "He killed my child! I’ll make him PAY!! What are we waiting?!!";
            }
        }
        if (GameManager.Chapter == 12 && GameManager.Scene == 1)
        {
            message = "I can feel my blood burning me, we have already gone too far we should not stop!";
        }
        if (GameManager.Chapter == 15 && GameManager.Scene == 4)
        {
            message = "The last fight and my road to redemption will be completed, cut him in so many pieces!";
        }

        // Cancelling first leaves at most one reminder pending. When no line matched, existing
        // reminders are still cancelled and nothing new is scheduled.
        CancelAllLocalNotifications();
        if (message != string.Empty)
            ScheduleLocalPush(message, 1);
    }
}
