using UnityEngine;

/// <summary>
/// Sits on each enemy tank and keeps the grid cell it is on: row posI and column posJ, read from
/// the name of the "tuong i j" cell it enters. Other objects are ignored.
/// </summary>
public class PosTank : MonoBehaviour
{
    public int posI;
    public int posJ;

    void OnTriggerEnter2D(Collider2D other)
    {
        string[] parts = other.name.Split(' ');
        int i;
        int j;
        if (parts.Length == 3 && parts[0] == "tuong"
            && int.TryParse(parts[1], out i) && int.TryParse(parts[2], out j))
        {
            posI = i;
            posJ = j;
        }
    }
}
