/*
 * Course module that declares the full set of Unity lifecycle, trigger, collision and
 * application-state callbacks, each with an empty body. Unity calls them on the component, but
 * none of them changes any state.
 */
using Core;
using UnityEngine;

public class CoursePracticalModule : CourseModuleBase
{
    public void Awake() { }
    public void OnEnable() { }
    public void Start() { }
    public void FixedUpdate() { }
    /// <summary>
    /// Both 3D and 2D trigger and collision variants are declared; Unity sends only those that
    /// match the colliders and rigidbodies on the object.
    /// </summary>
    public void OnTriggerEnter(Collider other) { }
    public void OnTriggerEnter2D(Collider2D collision) { }
    public void OnTriggerStay(Collider other) { }
    public void OnTriggerExit(Collider other) { }
    public void OnTriggerExit2D(Collider2D collision) { }
    public void OnCollisionEnter(Collision collision) { }
    public void OnCollisionEnter2D(Collision2D collision) { }
    public void OnCollisionStay(Collision collision) { }
    public void OnCollisionStay2D(Collision2D collision) { }
    public void OnCollisionExit(Collision collision) { }
    public void OnCollisionExit2D(Collision2D collision) { }

    public void Update() { }
    public void LateUpdate() { }
    public void OnApplicationPause(bool pause) { }
    public void OnApplicationFocus(bool focus) { }
    public void OnDisable() { }
    public void OnDestroy() { }
    public void OnApplicationQuit() { }
}
