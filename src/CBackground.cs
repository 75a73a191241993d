using UnityEngine;

/// <summary>
/// 스테이지 선택 창 배경
/// </summary>
public class CBackground : MonoBehaviour
{

}
