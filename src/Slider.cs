/*
 * A world-space slider whose knob moves along a BoxCollider2D toward a pointer position; the knob
 * position maps linearly to a value from 0 to 1. The constructor measures half-lengths, parks the
 * knob at the top or right end and derives the line's coefficients. onKnob then eases the knob on
 * each call and returns the mapped value.
 */
using UnityEngine;
using UnityEngine.UI;

public class Slider
{
    private static string SLIDER_TAG = "slider";

    private GameObject knob;
    private GameObject content;
    private bool vertical;
    private float sliderLength;
    private float knobSize;
    private float edgeKnobPosition;
    private float knobStartingPosition;
    private float aCoefficient;
    private float bCoefficient;


    public Slider(GameObject slider, GameObject knob, GameObject content, bool vertical) {
        this.knob = knob;
        this.content = content;
        this.vertical = vertical;
        this.knobStartingPosition = vertical ? slider.transform.position.y : slider.transform.position.x;
        if(vertical) {
            // Half the collider length minus half the knob gives how far the knob centre can
            // travel either side of the start, e.g. length 10 and knob 2 give 4.
            sliderLength = slider.GetComponent<BoxCollider2D>().bounds.size.y / 2;
            knobSize = knob.GetComponent<SpriteRenderer>().sprite.bounds.size.y / 2;
            edgeKnobPosition = sliderLength - knobSize;
            knob.transform.position = new Vector3(knob.transform.position.x, edgeKnobPosition + knobStartingPosition);
        } else {
            sliderLength = slider.GetComponent<BoxCollider2D>().bounds.size.x / 2;
            knobSize = knob.GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2;
            edgeKnobPosition = sliderLength - knobSize;
            knob.transform.position = new Vector3(edgeKnobPosition + knobStartingPosition, knob.transform.position.y);
        }
        
        //y = ax + b
        //((knobStartingPosition + edgeKnobPosition), 1) and ((knobStartingPosition - edgeKnobPosition), 0)
        aCoefficient = 1 / (2 * edgeKnobPosition);
        // With start 0 and edge 4, a = 0.125 and b = 0.5, so y = 4 maps to 1, y = 0 to 0.5 and y =
        // -4 to 0.
        bCoefficient = 0.5f - aCoefficient * knobStartingPosition;
    }

    public void onUpdate(GameObject hit, Vector2 mousePos2D){
            // Only hits tagged slider move the knob; the resulting value is only logged.
            if(hit.tag.Equals(SLIDER_TAG)) {
                float calCoeff = onKnob(mousePos2D);
                Debug.Log(calCoeff);
            }
    }

    public float onKnob(Vector2 destination) {
            if(vertical) {
                float destinationDistance = Mathf.Clamp(destination.y, -edgeKnobPosition + knobStartingPosition, edgeKnobPosition + knobStartingPosition);
                // Lerp covers deltaTime*8 of the remaining distance, about 13% per call at 60
                // frames per second, so the knob eases in over several calls.
                destinationDistance = Mathf.Lerp(knob.transform.position.y, destinationDistance, Time.deltaTime * 8);
                knob.transform.position = new Vector3(knob.transform.position.x, destinationDistance, 0);
                return aCoefficient * knob.transform.position.y + bCoefficient;
            } else {
                float destinationDistance = Mathf.Clamp(destination.x, -edgeKnobPosition + knobStartingPosition, edgeKnobPosition + knobStartingPosition);
                destinationDistance = Mathf.Lerp(knob.transform.position.x, destinationDistance, Time.deltaTime * 8);
                knob.transform.position = new Vector3(destinationDistance, knob.transform.position.y, 0);
                return aCoefficient * knob.transform.position.x + bCoefficient;
            }
    }

    private void moveContent(Vector2 knobPosition) {
        // Content y becomes aCoefficient times the given y; x is kept and z is reset to 0.
        content.transform.position = new Vector3(content.transform.position.x, aCoefficient * knobPosition.y);
    }
}
