/*
 * Cycles the door's material through dimmed red, green and yellow forever, stopping the tween and
 * freeing the material copy when destroyed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ColorDoor : MonoBehaviour
{
    private Material mat;

    void Start()
    {
        // Renderer.material creates a per-object material copy, which OnDestroy destroys.
        mat = GetComponent<Renderer>().material;


        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(mat.DOColor(Color.red * 0.5f, 0.3f));
        mySequence.Append(mat.DOColor(Color.green * 0.5f, 0.3f));
        mySequence.Append(mat.DOColor(Color.yellow * 0.5f, 0.3f));
        // Loops until the door is destroyed, one colour step every 0.3 seconds.
        mySequence.SetEase(Ease.Linear).SetLoops(-1).SetId(this);

    }

    void OnDestroy()
    {
        DOTween.Kill(this);
        Destroy(mat);
    }
}
