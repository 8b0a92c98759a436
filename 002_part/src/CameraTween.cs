/*
 * Tweens the main camera's orthographic size and vertical position together over the same time;
 * this component must sit on that camera, because iTween sends the update messages to the tweened
 * object and the handlers here write to this object's own camera.
 */
using UnityEngine;

public class CameraTween : MonoBehaviour
{

    public void ScaleCamera( float _scaleBy, DirectionEnum _direction, float _time )
    {
        // Left and Right are ignored. With _scaleBy 2 and Down, the size grows by 2 while y moves
        // by -2; with Up both grow by 2.
        if ( _direction != DirectionEnum.Left && _direction != DirectionEnum.Right )
        {
            Camera temp = Camera.main;

            // DisableInput and EnableInput are sent to the camera object when the tween starts and
            // finishes.
            iTween.ValueTo( temp.gameObject, iTween.Hash(
                "from", temp.orthographicSize,
                "to", temp.orthographicSize + _scaleBy,
                "time", _time,
                "onupdate", "AdjustCamera",
                "onstart", "DisableInput",
                "oncomplete", "EnableInput"
                ));

            // The sign is flipped only after the size tween has been built, so it affects only the
            // position tween.
            if ( _direction == DirectionEnum.Down )
            {
                _scaleBy *= -1;
            }

            iTween.ValueTo( temp.gameObject, iTween.Hash(
                "from", temp.transform.position.y,
                "to", temp.transform.position.y + _scaleBy,
                "time", _time,
                "onupdate", "AdjustLocation"
                ) );
        }

    }

    private void AdjustCamera( float _value )
    {
        camera.orthographicSize = _value;
    }

    private void AdjustLocation( float _value )
    {
        Vector3 temp = new Vector3( camera.transform.position.x, _value, camera.transform.position.z );
        camera.transform.position = temp;
    }
}
