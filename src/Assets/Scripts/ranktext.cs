using UnityEngine;

public class ranktext : MonoBehaviour
{
    public int order;

    /// <summary>
    /// Serialized by Unity, so an Inspector-set value overrides this none default.
    /// </summary>
    public rankinfo RankEnmu = rankinfo.none;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
