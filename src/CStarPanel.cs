/*
 * Empty MonoBehaviour; it declares no fields or methods and adds no behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CStarPanel : MonoBehaviour
{
}
