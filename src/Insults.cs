/*
 * Shows a random taunt in the insult text when the object starts, and does not repeat the taunt
 * picked most recently.
 */
using UnityEngine;
using UnityEngine.UI;

public class Insults : MonoBehaviour {

    public Text insult;
    string[] insults = new string[] {
    "Wow you are bad!", 
    "Git Gud!", 
    "Just quit.. seriously", 
    "Really Bruh?", 
    "For God's Sake..", 
    "You Suck!", 
    "Maybe read the instructions?",
    "You are supposed to dodge them", 
    "Does this remind you of your exams?",
    "Quit this game already",
    "Are you salty yet?",
    "Don't throw your phone just yet :)", 
    "Noob", 
    "Quit being a spherical dumbass",
    "Go Back to Minecraft...", 
    "Waste some more time", 
    "A blind toddler plays better than you",
    "Are you one of those special people?",
    "WHAT are you doing!?",
    "Get a grip of yourself man!", 
    "Wake up!", 
    "Repeat after me: 'I'll try harder next time'",
    "You are the human equivalent of a participation award",   
    "Stephen Hawking has a better hand-eye coordination than you",
    "Is your life as much as a failure as you are this game?",
    "Only if I could earn a dollar everytime you failed",
    "Were you always this bad or are you trying really hard today?"
    };

    /// <summary>
    /// This is static, so the last pick is kept across instances for the whole session; the
    /// starting value of -1 matches no index, so the first pick is never rerolled.
    /// </summary>
    private static int previousInsultIndex = -1;

    void Start () {
        

        // With integer arguments, Random.Range excludes the maximum, so the index runs from 0 to
        // insults.Length - 1.
        int randomIndex = Random.Range(0, insults.Length);
        // The pick is rerolled until it differs from the previous one; this needs at least two
        // entries in insults.
        while (previousInsultIndex == randomIndex)
        {
             randomIndex = Random.Range(0, insults.Length);
        }

        previousInsultIndex = randomIndex;
        insult.text = insults[randomIndex];

    }
	
    void Update () {
	
	}

    
}
