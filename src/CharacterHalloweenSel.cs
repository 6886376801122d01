using UnityEngine;

/// <summary>
/// The character screen of the Halloween mode: the same marks, under the Halloween keys.
/// </summary>
public class CharacterHalloweenSel : RobotSelectionHandler
{
    public static CharacterHalloweenSel chs;

    protected override void Awake()
    {
        chs = this;
        robotKeys = new string[] { null, MyGameConstants.robot1halloween, MyGameConstants.robot2halloween, MyGameConstants.robot3halloween, MyGameConstants.robot4halloween, MyGameConstants.robot5halloween };
        characterKey = MyGameConstants.characterPrefsHalloween;
    }
}
