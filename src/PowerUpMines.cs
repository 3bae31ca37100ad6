/*
 * Start adds a floored Level bonus: 2 mines at level 2 becomes 3.
 */
using UnityEngine;

public class PowerUpMines : PowerUpScript
{
  public int   NumberOfMines    = 2;
  public float NumberOfMinesPerLevel = 0.5f;

  void Start ()
  {
    NumberOfMines += (int)Mathf.Floor(NumberOfMines * NumberOfMinesPerLevel * (Level - 1));
  }
}
