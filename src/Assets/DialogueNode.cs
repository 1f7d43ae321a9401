//One node of the tutorial dialogue tree
public class DialogueNode
{
    //Position of the node in the tree
    public int nodeID;
    //What the cat says
    public string nodeText;
    //0 white balloon, otherwise blue balloon
    public int nodeColorBalloon;
    //Index of the balloon in GameLogic.balloons
    public int nodeSizeBalloon;
    //Node to go to, -1 the next one (moved on by the game), -2 stay
    public int destinationNode;

    public DialogueNode(int nodeID, string nodeText, int colorBalloon, int sizeBalloon, int destinationNodeID)
    {
        this.nodeID = nodeID;
        this.nodeText = nodeText;
        nodeColorBalloon = colorBalloon;
        nodeSizeBalloon = sizeBalloon;
        destinationNode = destinationNodeID;
    }
}
