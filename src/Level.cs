using UnityEngine;

/// <summary>
/// Remaining-enemy icon grids per difficulty (rows by 4 columns); 0 marks a cell that shows an
/// icon, and every cell is 0. ControlAvatarEnemy draws them.
/// </summary>
public static class Level
{
    public static int[,] easyLevel = new int[5, 4];
    public static int[,] normalLevel = new int[6, 4];
    public static int[,] hardLevel = new int[7, 4];
}
