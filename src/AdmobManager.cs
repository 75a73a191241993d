/*
 * Declares an empty MonoBehaviour component with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;


public class AdmobManager : MonoBehaviour
{
}
