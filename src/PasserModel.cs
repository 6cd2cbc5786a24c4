using UnityEngine;

// The look of a pedestrian type: its body, animator, voices and materials.
public class PasserModel : MonoBehaviour
{
    public Transform MyTransform;
    public Animator MyAnimator;
    public AudioClip[] Voices = new AudioClip[0];
    public Material[] MyMaterials = new Material[0];
    public MeshRenderer[] MyMeshRenderers = new MeshRenderer[0];

    // One material picked at random for the whole body.
    public void SetMaterialMesh()
    {
        if (MyMaterials.Length == 0) return;
        Material m = MyMaterials[Random.Range(0, MyMaterials.Length)];
        for (int i = 0; i < MyMeshRenderers.Length; i++)
        {
            MyMeshRenderers[i].material = m;
        }
    }
}
