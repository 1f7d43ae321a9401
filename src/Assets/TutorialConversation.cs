using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the tutorial dialogue nodes loaded from a per-language JSON resource. Nodes are kept in
/// file order.
/// </summary>
public class TutorialConversation
{

    //Start node completely read by the actor
    public bool loaded;
    //The json file with the dialogues
    protected TextAsset dialogueFile;
    //Every node of the dialogue tree
    protected List<DialogueNode> conversationNodes;
    //The actual node
    protected DialogueNode actualNode;
    //The json 
    protected JSONObject jsonDialogue;
    //The index of the actual dialog node 
    protected int nodeIndex;

    //Class constructor
    public TutorialConversation()
    {
        conversationNodes = new List<DialogueNode>();
    }

    //Method to load all the dialogues of the actor
    public void LoadDialogueTree()
    {
        // Loading the files for each language
        if (PlayerPrefs.GetInt("language") == 0)
        {
            // An unset language key reads as 0, so English is the default. Only values 0 to 10
            // choose a file.
            dialogueFile = Resources.Load("TutorialEventTreeENG") as TextAsset;
        }
        else if (PlayerPrefs.GetInt("language") == 1)
        {
            dialogueFile = Resources.Load("TutorialEventTreeESP") as TextAsset;
        }
        else if (PlayerPrefs.GetInt("language") == 2)
        {
            dialogueFile = Resources.Load("TutorialEventTreePOR") as TextAsset;
        }
        else if (PlayerPrefs.GetInt("language") == 3)
        {
            dialogueFile = Resources.Load("TutorialEventTreeCHS") as TextAsset;
        }
        else if (PlayerPrefs.GetInt("language") == 4)
        {
            dialogueFile = Resources.Load("TutorialEventTreeCHT") as TextAsset;
        }
        else if (PlayerPrefs.GetInt("language") == 5)
        {
            dialogueFile = Resources.Load("TutorialEventTreeGER") as TextAsset;
        }
        else if (PlayerPrefs.GetInt("language") == 6)
        {
            dialogueFile = Resources.Load("TutorialEventTreeRU") as TextAsset;
        }
        else if (PlayerPrefs.GetInt("language") == 7)
        {
            dialogueFile = Resources.Load("TutorialEventTreeTRK") as TextAsset;
        }
        else if (PlayerPrefs.GetInt("language") == 8)
        {
            dialogueFile = Resources.Load("TutorialEventTreeJP") as TextAsset;
        }
        else if (PlayerPrefs.GetInt("language") == 9)
        {
            dialogueFile = Resources.Load("TutorialEventTreeFR") as TextAsset;
        }
        else if (PlayerPrefs.GetInt("language") == 10)
        {
            dialogueFile = Resources.Load("TutorialEventTreeKR") as TextAsset;
        }
            

        
        //Parse the information into a new JSON object
        jsonDialogue = new JSONObject(dialogueFile.text).list[0];
       
        // Nodes are appended, so loading twice leaves duplicates. nodeIndex is left equal to the
        // node count afterwards.
        int aux = 0;

        for (nodeIndex = aux; nodeIndex < jsonDialogue.Count; nodeIndex++)
        {
            
            // Each entry needs nodeID, nodeText, colorBalloon, sizeBalloon and destinationNodeID.
            // Numeric fields are cast to int, so 2.7 becomes 2.
            DialogueNode newNode = new DialogueNode(
                (int)jsonDialogue.list[nodeIndex]["nodeID"].n,
                    jsonDialogue.list[nodeIndex]["nodeText"].str,
                    (int)jsonDialogue.list[nodeIndex]["colorBalloon"].n,
                    (int)jsonDialogue.list[nodeIndex]["sizeBalloon"].n,
                    (int)jsonDialogue.list[nodeIndex]["destinationNodeID"].n);

            
            AddNode(newNode);
            
        }
        //Declare the loading as complete
        loaded = true;

        //The initial node will always be the first one
        actualNode = conversationNodes[0];
    }

    //Method to access the actors talking number only
    public int TutorialNodeId()
    {
        return actualNode.nodeID;
    }

    //Method to return the actual node dialogue
    public string CatNodeText()
    {
        return actualNode.nodeText;
    }

    //Method to acest the color of the balloon for the actual node
    public int CatColorBalloon()
    {
        return actualNode.nodeColorBalloon;
    }

    //Method to acest the size of the balloon for the actual node
    public int CatSizeBalloon()
    {
        return actualNode.nodeSizeBalloon;
    }

    //Method to obtain the next node conditions
    public int DestinationNode()
    {
        return actualNode.destinationNode;
    }

    //Method to add a node to the list 
    private void AddNode(DialogueNode node)
    {
        if (node == null)
        {
            return;
        }
        conversationNodes.Add(node);
    }

    //Method to set the actual node to the next one
    public void SetNextNode(int nextNodeIndex)
    {
        //If theres a node to go then update it 
        if (nextNodeIndex >= 0)
        {
            // The argument is a list position, not a nodeID. The two agree only when IDs run 0, 1,
            // 2 in file order. Any negative value keeps the current node, and a value past the end
            // throws.
            actualNode = conversationNodes[nextNodeIndex];
        }
    }
}
