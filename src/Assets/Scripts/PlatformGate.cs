/*
 * Moves a platform between its start and a destination in one of two modes. In Linear mode, Move
 * sets a rigidbody velocity toward the destination, or back if reversable, and Update stops it
 * within 0.1 units while spinning the bearing. In Exponential mode, Update places the platform
 * along the path in proportion to a crank's amountCranked over maxCrank. OnDrawGizmos lays out
 * destination and rail from length in the editor.
 */
using UnityEngine;

public class PlatformGate : MonoBehaviour {
    public enum MoveType {
        Linear,
        Exponential
    }

    public Transform destination;
    public Transform bearing;
    public Transform plat;
    public float length;
    public SpriteRenderer rail;
    public bool verticle;

    public MoveType moveType;

    public float speed;
    
    public bool reversable;

    public GameObject crank;

    private bool open;
    private Vector3 startingPos;
    private Rigidbody2D rb;
    private Vector2 direction;

    public void Start() {
        // The start is captured once, so the return trip and crank placement measure from this
        // point.
        startingPos = gameObject.transform.position;
        rb = gameObject.GetComponentInChildren<Rigidbody2D>();
    }
    public void Update() {
        if (moveType == MoveType.Linear) {
            if (open) {
                if (Vector2.Distance(plat.position, destination.position) < 0.1) {
                    rb.velocity = new Vector2(0,0);
                }else{
                    bearing.eulerAngles += (Vector3.forward * speed/2);
                }
            }else{
                if (Vector2.Distance(plat.position, startingPos) < 0.1) {
                    rb.velocity = new Vector2(0,0);
                }else{
                    bearing.eulerAngles += (Vector3.forward * speed/2);
                }
            }
        }else{
            if (crank != null) {
                // Example: path length 10, maxCrank 100 and amountCranked 50 put the platform 5
                // units along the path from the start.
                Vector2 newPos = new Vector3(startingPos.x, startingPos.y) + ((destination.position - startingPos).normalized * (crank.GetComponentInChildren<levelSwitch>().amountCranked * (Vector2.Distance(destination.position, startingPos)/crank.GetComponentInChildren<levelSwitch>().maxCrank)));
                transform.position = newPos;
                bearing.eulerAngles = (Vector3.forward * crank.GetComponentInChildren<levelSwitch>().amountCranked * 3); 
            }else {
                // Exponential mode needs a crank on every frame, so a missing one throws on each
                // Update.
                throw new System.NullReferenceException("No crank is set.");
            }
        }
    }
    
    public void Move() {
        if (moveType == MoveType.Linear) {
            if (!open) {
                open = true;
                direction = destination.position - plat.position;
                rb.velocity = new Vector2(direction.x, direction.y).normalized * speed;
            }else {
                if (reversable) {
                    open = false;
                    direction = startingPos - plat.position;
                    rb.velocity = new Vector2(direction.x, direction.y).normalized * speed;
                }
            }
            
        }else{
            // Move only applies in Linear mode, so calling it on a crank-driven platform throws.
            throw new System.InvalidOperationException("Platform is not in linear mode. Move cannot be called.");
        }
    }

    public void NewCrank(GameObject nC) {
        // Carrying amountCranked across keeps the platform in place when the controlling crank
        // changes; the current crank must already be set.
        float old = crank.GetComponentInChildren<levelSwitch>().amountCranked;
        crank = nC;
        crank.GetComponentInChildren<levelSwitch>().amountCranked = old;
    }

    public void OnDrawGizmos() {
        if (verticle) {
            // The destination's local y becomes length and the gate's own local y becomes -length.
            destination.localPosition = new Vector2(destination.localPosition.x, length/10)*10;
            transform.localPosition = new Vector2(transform.localPosition.x, length/-10)*10;
            // Mathf.Abs(length)/length is the sign of length: length 3 gives a rail height of 40
            // and length -3 gives -40, while zero length yields NaN.
            rail.size = new Vector2(5.8f,length*10 + 10*(Mathf.Abs(length)/length));
        Gizmos.DrawWireCube(destination.position, gameObject.GetComponentInChildren<SpriteRenderer>().bounds.size);
        }else{
            destination.localPosition = new Vector2(length/10, destination.localPosition.y)*10;
            transform.localPosition = new Vector2(length/-10, transform.localPosition.y)*10;
            rail.size = new Vector2(5.8f,length*10 + 10*(Mathf.Abs(length)/length));
        Gizmos.DrawWireCube(destination.position, gameObject.GetComponentInChildren<SpriteRenderer>().bounds.size);
        }
    }


}
