/*
 * Empty component marking the scroll content that holds the ad buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class CAdvertisingContent : MonoBehaviour
{
 
}
