/*
 * A serializable bundle of a team's name and the textures drawn for its logo and its coins.
 */
using UnityEngine;

[System.Serializable]
public class TeamType {
  public string teamName;
  public Texture2D guiLogo;
  public Texture2D coinTexture;
}
