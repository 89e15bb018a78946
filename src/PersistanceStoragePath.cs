/*
 * Exposes the platform's persistent data folder in PPath once Start has run.
 */
using UnityEngine;

public class PersistanceStoragePath : MonoBehaviour
{
    public string PPath;
    void Start()
    {
        PPath = Application.persistentDataPath;
    }

    void Update()
    {
    }
}
