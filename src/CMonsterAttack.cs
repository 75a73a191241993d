/*
 * Monster attack effect that can be shown or hidden and removes itself 0.1 s after touching an
 * object tagged Char.
 */
using UnityEngine;

public class CMonsterAttack : MonoBehaviour
{
    public void Create()
    {

    }

    public void Open()
    {
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void Destroy()
    {
        Destroy(this.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D tCollider)
    {
        if(tCollider.CompareTag("Char"))
        {
            
            // Calls this class's parameterless Destroy by name.
            Invoke("Destroy", 0.1f);
        }
    }
}
