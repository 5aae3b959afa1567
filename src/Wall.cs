using UnityEngine;

/// <summary>
/// A wall on one cell of the board, cloned from the prefab by GameMaster.CreateWall. The prefab
/// holds one child per wall shape, each with its own sprite and colliders, and the stage data picks
/// which one stands.
/// </summary>
public class Wall : MonoBehaviour
{
    // Shapes for the type digits '1' to '9', in that order.
    [SerializeField]
    private GameObject[] objWallTypes = new GameObject[9];

    /// <summary>
    /// type is one digit of the stage's wall code. Only the matching shape stays active, so a clone
    /// never keeps the shape of another type; a digit without a shape leaves no wall standing.
    /// </summary>
    public void SetWallType(char type)
    {
        int index = type - '1';

        for (int i = 0; i < objWallTypes.Length; i++)
        {
            objWallTypes[i].SetActive(i == index);
        }
    }
}
