/*
 * Drives one bird's flaps, freezing and reset to a start pose. On hitting anything but the upper
 * limit it plays damage effects and, during play, sets the lose state and calls
 * MainController.instance.LoseGame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BirdController : MonoBehaviour {
    public float upForce;
    public Vector3 initialPosition;
    public GameObject explosionSmoke;
    public GameObject pauseButton;
    public GameObject audioControl;
    Rigidbody2D rb2d;
    Animator animator;

    // Use this for initialization
    public void ComponentStart () {
        rb2d = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }
    
    public void Fly (bool soundEffect) {
        // Clearing velocity first makes each flap give the same upward impulse however fast the
        // bird was falling.
        rb2d.velocity = Vector2.zero;
        rb2d.AddForce(new Vector2(0, upForce));
        animator.Play("Bird - Fly");
        if(soundEffect)
            audioControl.GetComponent<AudioController>().PlayFlySound();
    }

    public void Freeze () {
        rb2d.isKinematic = true;
        rb2d.velocity = Vector2.zero;
        rb2d.angularVelocity = 0;
        animator.speed = 0;
    }

    public void Unfreeze () {
        // Velocity stays as Freeze left it, so the bird resumes from rest.
        rb2d.isKinematic = false;
        animator.speed = 1;
    }

    public void Reset () {
        rb2d.velocity = Vector2.zero;
        rb2d.angularVelocity = 0;
        transform.rotation = Quaternion.identity;
        transform.position = initialPosition;
        animator.Play("Idle");
    }

    void OnCollisionEnter2D (Collision2D collision) {
        if(collision.collider.tag == "Up Limit")
            return;
        pauseButton.SetActive(false);
        rb2d.velocity = Vector2.zero;
        animator.Play("Bird - Damage");
        audioControl.GetComponent<AudioController>().PlayHitSound();
        GameObject smoke = Instantiate(explosionSmoke,collision.contacts[0].point,Quaternion.identity);
        smoke.GetComponent<Rigidbody2D>().velocity = rb2d.velocity;
        Destroy(smoke,0.3f);
        // Hit effects play in any state, but only a hit during play ends the game; setting the
        // lose state before LoseGame makes later collisions stop at this check.
        if(MainController.instance.state != Constants.GAME_STATE_PLAY)
            return;
        // Call the lose game method
        MainController.instance.state = Constants.GAME_STATE_LOSE;
        MainController.instance.LoseGame ();
    }

    void OnTriggerEnter2D(Collider2D collision) {
        // Hearts only count while the game is in the play state.
        if(collision.tag == "Heart" && MainController.instance.state == Constants.GAME_STATE_PLAY)
            MainController.instance.CollectHeart(collision.gameObject);
    }
}
