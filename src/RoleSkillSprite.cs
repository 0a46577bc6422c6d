/*
 * Groups two sprite arrays, marked Serializable so Unity can edit and save them inline.
 */
using UnityEngine;

[System.Serializable]
public class RoleSkillSprite
{
    public Sprite[] normalSkillSprites;
    public Sprite[] petWithSkillSprite;
}
