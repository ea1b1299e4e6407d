using UnityEngine;

/// <summary>
/// Base for managers registered on AppFacade; its empty Start and Update add no behaviour.
/// </summary>
public class Manager : Base, IManager {
    public Manager() {
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
