using UnityEngine;

/// <summary>
/// Cro hero: behaviour comes from CCharacter, plus a link to its body.
/// </summary>
public class CCharacter_Cro : CCharacter
{
    public CCharacter_CroBody mpCharacter_CroBody;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
