/*
 * Chooses the beacon sprite from the selected character ID in the stored login answer, and applies
 * it once on Start.
 */
using UnityEngine;

public class escapeBeaconStyle : MonoBehaviour
{
    public Sprite[] beacons;
    public SpriteRenderer bImage;

    public escapeBeaconStyle()
    {
    }

    void Start () {
        this.SetBeacon(CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId);
    }

    public void SetBeacon(int charid)
    {
        // IDs 1002, 1003 and 1004 map to beacons 0, 1 and 2. Any other ID leaves the current
        // sprite unchanged.
        switch(charid)
        {
            case 1002:
                this.bImage.sprite = beacons[0];
                break;
            case 1003:
                this.bImage.sprite = beacons[1];
                break;
            case 1004:
                this.bImage.sprite = beacons[2];
                break;
        }
    }
}
