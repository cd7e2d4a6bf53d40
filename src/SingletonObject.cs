using UnityEngine;

/// <summary>
/// 管理器根物件: the root of the managers, kept across scenes. IsLoadOver is true once its Start
/// has run; LogoControl waits for it before leaving the logo.
/// </summary>
public class SingletonObject : MonoBehaviour
{
    private bool IsLoad;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        IsLoad = true;
    }

    public bool IsLoadOver()
    {
        return IsLoad;
    }
}
