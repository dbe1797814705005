/*
 * Adds a sphere collider at runtime and animates the ball mesh on ground bounces. On contact with
 * a collider tagged GroundCollider, it plays a sound, turns the pivot about Z by the XY angle
 * between its up axis and the contact direction while counter-turning the mesh, and squashes the
 * pivot according to impact speed.
 */
using System.Collections;
using UnityEngine;

public class StuntBallCollider : MonoBehaviour
{
    public PhysicMaterial _material;

    public float _radius = 3f;
    SphereCollider _collider;

    public SphereCollider SphereCollider
    {
        get { return _collider; }
    }

    public bool IsTouchingGround { get; private set; }
   
    Transform _pivot; // Main Wheel Transform
    Transform _meshTransform;

    void Awake()
    {
        // Radius and material are applied only here, so later changes to the fields have no
        // effect.
        _collider = gameObject.AddComponent<SphereCollider>();
        _collider.radius = _radius;
        _collider.material = _material;

        _pivot = transform.Find("MeshPivot").transform;
        _meshTransform = _pivot.GetComponentInChildren<MeshFilter>().transform;
    }

    void OnCollisionEnter(Collision collision)
    {
        IsTouchingGround = collision.collider.CompareTag("GroundCollider");

        if (IsTouchingGround)
        {
            PrefabSingleton<GameSoundManager>.Instance.PlayStuntBallBounceSound();

            Vector3 normal = _pivot.InverseTransformDirection(-collision.contacts[0].normal);
            
            Vector2 normalxy = new Vector2(normal.x, normal.y);
            normalxy.Normalize();

            // The pivot's own up axis, in the same local space as the normal.
            Vector3 vertical = Vector3.up;
            Vector2 verticalxy = new Vector2(vertical.x, vertical.y);
            verticalxy.Normalize();
            
            // Acos is unsigned, so the pivot always turns the same way, and NaN is skipped.
            float angle = Mathf.Acos(Vector2.Dot(normalxy, verticalxy)) * Mathf.Rad2Deg; //You have to check that they are normalized

            if(!float.IsNaN(angle))
            {
                _pivot.localEulerAngles += new Vector3(0,0,angle);
                // Counter-rotating leaves the mesh's orientation unchanged while the squash axes
                // turn.
                _meshTransform.localEulerAngles -= new Vector3(0,0,angle);
            }

            float force = collision.relativeVelocity.magnitude;
            StartCoroutine(PlayBounceCR(force));
        }
    }

    IEnumerator PlayBounceCR(float force)
    {
        // Example: an impact speed of 60 gives a squeeze of 0.2, so at the peak the pivot is 1.2
        // wide and 0.8 tall. It eases in over 0.15 real seconds and back over 0.2.
        float squeeze = force / 300;

        Vector3 vecSqueeze = new Vector3(squeeze, -squeeze, 0);
        _pivot.localScale = Vector3.one;

        RealtimeDuration delay = new RealtimeDuration(0.15f);
        while(!delay.IsDone())
        {
            float y = Mathfx.Berp(0, 1, delay.Value01());
            _pivot.localScale = Vector3.one + vecSqueeze * y;
            yield return null;
        }

        delay = new RealtimeDuration(0.2f);
        while(!delay.IsDone())
        {
            float y = Mathfx.Berp(1, 0, delay.Value01());
            _pivot.localScale = Vector3.one + vecSqueeze * y;
            yield return null;
        }

        _pivot.localScale = Vector3.one;
        yield return null;
    }

    void OnCollisionExit()
    {
        IsTouchingGround = false;
    }
}
