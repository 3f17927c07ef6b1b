/*
 * Walks a rigidbody left at constant speed, and turns it around and mirrors its sprite when
 * overlap circles at ledgeChecker sense a ledge, chasm or wall. groundLayers needs at least two
 * entries.
 */
using UnityEngine;

public class Wander : MonoBehaviour
{
   // True = chasm!!!
   public LayerMask[] groundLayers;
   public Transform ledgeChecker;
   public float speed;

   void Start()
   {
      GetComponent<Rigidbody2D>().velocity = new Vector2(-speed, 0);
   }

   private void FixedUpdate()
   {
      bool detectWall =  Physics2D.OverlapCircle(ledgeChecker.position, 0.5f, groundLayers[0]);
      bool detectChasm =  Physics2D.OverlapCircle(ledgeChecker.position, 0.5f, groundLayers[1]);

      // No first-layer ground within 0.5, or any second-layer overlap, means the path ahead ends,
      // so it turns and skips the wall check.
      if (!detectWall || detectChasm)
      {
         SwitchDirection();
         return;
      }
      
      // Ground still inside the tighter 0.1 circle means the checker sits within a solid, which is
      // treated as a wall.
      detectWall =  Physics2D.OverlapCircle(ledgeChecker.position, 0.1f, groundLayers[0]);
      detectChasm =  Physics2D.OverlapCircle(ledgeChecker.position, 0.1f, groundLayers[1]);
      
      if (detectWall || detectChasm)
      {
         SwitchDirection();
      }
   }
   

   public void SwitchDirection()
   {
      // Mirrors the sprite, and negating the whole velocity also flips its vertical part.
      transform.localScale = new Vector2(-transform.localScale.x, transform.localScale.y);

      GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity * -1;
   }
}
