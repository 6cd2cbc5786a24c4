using UnityEngine;

/// <summary>
/// The body texts of the newspaper's used-car adverts.
/// </summary>
public class NewspaperDescription : MonoBehaviour
{
    [Multiline]
    public string[] Descriptions;

    public string GetDescription()
    {
        return Descriptions[Random.Range(0, Descriptions.Length)];
    }
}
