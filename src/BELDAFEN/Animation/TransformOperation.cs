/*
 * Drives timed tweens of one target Transform t from coroutines on this component's own
 * GameObject: position (world, local, along a path or in a jump arc), rotation and scale. Moves,
 * paths and jumps share the moveInst slot, rotations use instRotation and scales use instScale, so
 * starting a tween stops the previous one in its slot while the three slots run side by side. Each
 * tween lerps by an index advanced from 0 to 1 by Time.deltaTime / second per frame, then snaps to
 * the exact end value and runs the callback in the matching ObjectAction. Whenever t is found null
 * or destroyed, the coroutine destroys this GameObject instead of continuing. t must be assigned
 * before a tween starts, since each coroutine reads its start value from t at once.
 */
using UnityEngine;
using System.Collections;
using System;

namespace BELDAFEN.Animation
{
    public class TransformOperation : MonoBehaviour
    {
        /// <summary>
        /// The Transform every tween reads and writes; it need not be this component's own
        /// transform, and losing it destroys this helper.
        /// </summary>
        public Transform t;
        /// <summary>
        /// Shared slot for MoveInTime, the vector and local moves, both path moves and both jumps;
        /// each of their starts stops whatever this holds.
        /// </summary>
        Coroutine moveInst;
        /// <summary>
        /// Callback holder read when a move, path or jump finishes, not when it starts, so
        /// replacing it mid-tween changes which callback runs.
        /// </summary>
        ObjectAction pathAction = new ObjectAction();
        /// <summary>
        /// Slot and callback holder for the two rotation tweens.
        /// </summary>
        Coroutine instRotation;
        ObjectAction rotationAction = new ObjectAction();
        /// <summary>
        /// Slot and callback holder for every scale tween; the looping ones keep storing their next
        /// pass here.
        /// </summary>
        Coroutine instScale;
        ObjectAction scaleAction = new ObjectAction();
        /// <summary>
        /// Besides storing the target, starts TNotNull_Coroutine, which ties this helper's lifetime
        /// to the target's.
        /// </summary>
        public void setT(Transform t)
        {
            this.t = t;
            
            StartCoroutine(TNotNull_Coroutine());
        }
        public Transform getT()
        {
            return t;
        }

        /// <summary>
        /// Checks every frame for the life of this component; t == false uses Unity's
        /// object-to-bool conversion, which is true for null and for a destroyed Transform alike.
        /// </summary>
        IEnumerator TNotNull_Coroutine()
        {
            while(true)
            {
                if (t == false)
                {
                    Destroy(this.gameObject);
                }
                yield return 0;
            }
        }
        /// <summary>
        /// Swaps in a fresh, empty holder and returns it for the caller to fill with SetAction;
        /// calling it and attaching nothing clears the earlier callback. SetRotationAction and
        /// SetScaleAction work the same way for their slots.
        /// </summary>
        public ObjectAction SetPathAction()
        {
            pathAction = new ObjectAction();
            return pathAction;
        }
        public ObjectAction SetRotationAction()
        {
            rotationAction = new ObjectAction();
            return rotationAction;
        }
        public ObjectAction SetScaleAction()
        {
            scaleAction = new ObjectAction();
            return scaleAction;
        }
        /// <summary>
        /// Stops any running move, path or jump first. targer.position is re-read each frame, so a
        /// moving target is followed, while the start point is fixed when the coroutine begins.
        /// </summary>
        public void MoveInTime(Transform targer, float second)
        {
            if (moveInst != null)
            {
                StopCoroutine(moveInst);
            }
            moveInst = StartCoroutine(MoveInTime_Coroutine(targer, second));
        }
        IEnumerator MoveInTime_Coroutine(Transform targer, float second)
        {
            // Example: second = 0.5 gives rate 2, about 0.033 per frame at 60 fps, so roughly 30
            // frames. Time.deltaTime is scaled time, so with Time.timeScale at 0 the tween does
            // not advance.
            float rate = 1 / second;
            float index = 0;
            Vector3 startPosition = t.position;
            while (index < 1)
            {
                // Checked before each write because t can be destroyed between frames; the tween
                // then removes this helper rather than writing to a missing object.
                if (t == null)
                {
                    Destroy(gameObject);
                    yield break;
                }
                t.position = Vector3.Lerp(startPosition, targer.position, index);
                index += rate * Time.deltaTime;
                yield return 0;
            }
            if (t == null)
            {
                Destroy(gameObject);
                yield break;
            }
            // index steps past 1 without landing on it, so the last loop frame stops short of the
            // target; this snap makes the end exact before the callback runs.
            t.position = targer.position;
            // Runs once per completed move; a move stopped by a new start or StopMove never gets
            // here.
            if (pathAction.action != null)
            {
                pathAction.action();
            }
        }
        /// <summary>
        /// Same as MoveInTime, but toward a fixed world point instead of a Transform.
        /// </summary>
        public void MoveInTimeWithVector(Vector3 targer, float second)
        {
            if (moveInst != null)
            {
                StopCoroutine(moveInst);
            }
            moveInst = StartCoroutine(MoveInTime_CoroutineWithVector(targer, second));
        }
        IEnumerator MoveInTime_CoroutineWithVector(Vector3 targer, float second)
        {
            float rate = 1 / second;
            float index = 0;
            Vector3 startPosition = t.position;
            while (index < 1)
            {
                if (t == null)
                {
                    Destroy(gameObject);
                    yield break;
                }
                t.position = Vector3.Lerp(startPosition, targer, index);
                index += rate * Time.deltaTime;
                yield return 0;
            }
            if (t == null)
            {
                Destroy(gameObject);
                yield break;
            }
            t.position = targer;
            if (pathAction.action != null)
            {
                pathAction.action();
            }
        }
        /// <summary>
        /// Works in t.localPosition, so targer is relative to t's parent and the whole motion
        /// follows the parent if the parent moves.
        /// </summary>
        public void LocalMoveInTimeWithVector(Vector3 targer, float second)
        {
            if (moveInst != null)
            {
                StopCoroutine(moveInst);
            }
            moveInst = StartCoroutine(LocalMoveInTime_CoroutineWithVector(targer, second));
        }
        IEnumerator LocalMoveInTime_CoroutineWithVector(Vector3 targer, float second)
        {
            float rate = 1 / second;
            float index = 0;
            Vector3 startPosition = t.localPosition;
            while (index < 1)
            {
                if (t == null)
                {
                    Destroy(gameObject);
                    yield break;
                }
                t.localPosition = Vector3.Lerp(startPosition, targer, index);
                index += rate * Time.deltaTime;
                yield return 0;
            }
            if (t == null)
            {
                Destroy(gameObject);
                yield break;
            }
            t.localPosition = targer;
            if (pathAction.action != null)
            {
                pathAction.action();
            }
        }
        /// <summary>
        /// Visits targets in order from t's current position; second is the duration of the whole
        /// path, split between legs by their lengths.
        /// </summary>
        public void MoveInPath(Transform[] targets,float second,bool isLookAt,bool isLoop)
        {
            if (moveInst != null)
            {
                StopCoroutine(moveInst);
            }
            moveInst = StartCoroutine(MoveInPate_Coroutine(targets, second, isLookAt, isLoop));
        }
        IEnumerator MoveInPate_Coroutine(Transform[] target,float second,bool isLookAt,bool isLoop)
        {
            // ts puts t itself ahead of the targets so leg i runs from ts[i] to ts[i + 1]; leg
            // lengths are measured once here, though each leg reads its end Transform's position
            // live.
            float[] distance = new float[target.Length];
            float totalDistance = 0;
            Transform[] ts = new Transform[target.Length + 1];
            ts[0] = t;
            for(int a=1;a<ts.Length;a++)
            {
                ts[a] = target[a - 1];
                distance[a - 1] = Vector3.Distance(ts[a - 1].position, ts[a].position);
                totalDistance += distance[a - 1];    
            }
            for(int i=0;i<distance.Length;i++)
            {
                // Leg i gets the share distance[i] / totalDistance of second. Example: legs of 3
                // and 1 (total 4) with second = 2 give rates 0.5 / 0.75 ≈ 0.667 and 0.5 / 0.25 =
                // 2, so 1.5 s and 0.5 s.
                float rate = 1 / second / (distance[i] / totalDistance);
                float index = 0;
                // Each leg starts from its waypoint's current position, not from where t stopped
                // on the previous leg, so t is placed there on the leg's first frame.
                Vector3 startPosition = ts[i].position;
                while(index<1)
                {
                    if (t == null)
                    {
                        Destroy(gameObject);
                        yield break;
                    }
                    t.position = Vector3.Lerp(startPosition, ts[i + 1].position, index);
                    if (isLookAt)
                    {
                        // Turns t's forward axis toward the next waypoint every frame; the
                        // rotation is not restored afterwards.
                        t.LookAt(ts[i + 1]);
                    }
                    index += rate * Time.deltaTime;
                    yield return 0;
                }
            }
            if (t == null)
            {
                Destroy(gameObject);
                yield break;
            }
            t.position = target[target.Length-1].position;
            if (pathAction.action != null)
            {
                pathAction.action();
            }
            // Looping fires pathAction on every pass and stores the next pass in moveInst so
            // StopMove or a new move can still stop it; since ts[0] is t again, each new pass
            // first travels from the last target back to the first.
            if (isLoop)
            {               
               moveInst= StartCoroutine(MoveInPate_Coroutine(target, second, isLookAt, isLoop));
            }
        }
        public void MoveInPathWithVector(Vector3[] targets, float second, bool isLookAt, bool isLoop)
        {
            if (moveInst != null)
            {
                StopCoroutine(moveInst);
            }
            moveInst = StartCoroutine(MoveInPate_CoroutineWithVector(targets, second, isLookAt, isLoop));
        }
        IEnumerator MoveInPate_CoroutineWithVector(Vector3[] target, float second, bool isLookAt, bool isLoop)
        {
            float[] distance = new float[target.Length];
            float totalDistance = 0;
            Vector3[] ts = new Vector3[target.Length + 1];
            // Unlike the Transform version, every waypoint is fixed, including the start copied
            // from t.position when this pass begins.
            ts[0] = t.position;
            for (int a = 1; a < ts.Length; a++)
            {
                ts[a] = target[a - 1];
                distance[a - 1] = Vector3.Distance(ts[a - 1], ts[a]);
                totalDistance += distance[a - 1];
            }
            for (int i = 0; i < distance.Length; i++)
            {
                float rate = 1 / second / (distance[i] / totalDistance);
                float index = 0;
                Vector3 startPosition = ts[i];
                while (index < 1)
                {
                    if (t == null)
                    {
                        Destroy(gameObject);
                        yield break;
                    }
                    t.position = Vector3.Lerp(startPosition, ts[i + 1], index);
                    if (isLookAt)
                    {
                        t.LookAt(ts[i + 1]);
                    }
                    index += rate * Time.deltaTime;
                    yield return 0;
                }
            }
            if (t == null)
            {
                Destroy(gameObject);
                yield break;
            }
            t.position = target[target.Length - 1];
            if (pathAction.action != null)
            {
                pathAction.action();
            }
            if (isLoop)
            {                
                moveInst = StartCoroutine(MoveInPate_CoroutineWithVector(target, second, isLookAt, isLoop));
            }
        }
        /// <summary>
        /// Goes through moveInst and pathAction, so a jump replaces any running move and fires the
        /// same end callback.
        /// </summary>
        public void JumpInTime(Transform target,float second,float jumpValue)
        {
            if (moveInst != null)
            {
                StopCoroutine(moveInst);
            }
            moveInst = StartCoroutine(JumpInTime_Coroutine(target, second, jumpValue));
        }
        IEnumerator JumpInTime_Coroutine(Transform targer, float second, float jumpValue)
        {
            float rate = 1 / second;
            float index = 0;
            // Curve keys (0,0), (0.5,0.5) and (1,0) make the lift zero at both ends, so the arc
            // leaves the start point and lands on the straight-line end.
            AnimationCurve curve = new AnimationCurve();
            curve.AddKey(0, 0);
            curve.AddKey(0.5f, 0.5f);
            curve.AddKey(1, 0);
            Vector3 startPosition = t.position;
            while (index < 1)
            {
                Vector3 currentPosition = Vector3.Lerp(startPosition, targer.position, index);
                // The lift follows jumpValue. At jumpValue 2 and the midpoint, y is 2*0.5 = 1 above
                // the straight line.
                currentPosition.y += curve.Evaluate(index) * jumpValue;
                if (t == null)
                {
                    Destroy(gameObject);
                    yield break;
                }
                t.position = currentPosition;
                index += rate * Time.deltaTime;
                yield return 0;
            }
            if (t == null)
            {
                Destroy(gameObject);
                yield break;
            }
            t.position = targer.position;
            if (pathAction.action != null)
            {
                pathAction.action();
            }
        }
        public void JumpInTimeWithVector(Vector3 target, float second, float jumpValue)
        {
            if (moveInst != null)
            {
                StopCoroutine(moveInst);
            }
            moveInst = StartCoroutine(JumpInTimeWithVector_Coroutine(target, second, jumpValue));
        }
        /// <summary>
        /// Same arc as JumpInTime toward a fixed point; the curve is rebuilt on each call with the
        /// same three keys.
        /// </summary>
        IEnumerator JumpInTimeWithVector_Coroutine(Vector3 targer, float second, float jumpValue)
        {
            float rate = 1 / second;
            float index = 0;
            AnimationCurve curve = new AnimationCurve();
            curve.AddKey(0, 0);
            curve.AddKey(0.5f, 0.5f);
            curve.AddKey(1, 0);
            Vector3 startPosition = t.position;
            while (index < 1)
            {
                Vector3 currentPosition = Vector3.Lerp(startPosition, targer, index);
                currentPosition.y += curve.Evaluate(index) * jumpValue;
                if (t == null)
                {
                    Destroy(gameObject);
                    yield break;
                }
                t.position = currentPosition;
                index += rate * Time.deltaTime;
                yield return 0;
            }
            if (t == null)
            {
                Destroy(gameObject);
                yield break;
            }
            t.position = targer;
            if (pathAction.action != null)
            {
                pathAction.action();
            }
        }
        /// <summary>
        /// Ends a move by destroying this helper's whole GameObject, which also ends every other
        /// coroutine on it, rotations, scales and the watcher included.
        /// </summary>
        public void StopMove()
        {
            if (moveInst != null)
            {
                StopCoroutine(moveInst);
            }
            Destroy(this.gameObject);
        }
        /// <summary>
        /// Uses instRotation and rotationAction, so it can run beside a move or scale;
        /// target.rotation is re-read each frame.
        /// </summary>
        public void RotationInTime(Transform target, float second)
        {
            if (instRotation != null)
            {
                StopCoroutine(instRotation);
            }
            instRotation = StartCoroutine(RotationInTIme_Coroutine(target, second));
        }
        IEnumerator RotationInTIme_Coroutine(Transform target, float second)
        {
            float rate = 1 / second;
            float index = 0;
            Quaternion startRotation = t.rotation;
            while (index < 1)
            {
                if (t == null)
                {
                    Destroy(gameObject);
                    yield break;
                }
                // Quaternion.Lerp rather than Slerp, so the angular speed is not constant across
                // the turn.
                t.rotation = Quaternion.Lerp(startRotation, target.rotation, index);
                index += rate * Time.deltaTime;
                yield return 0;
            }
            if (t == null)
            {
                Destroy(gameObject);
                yield break;
            }
            t.rotation = target.rotation;
            if (rotationAction.action != null)
            {
                rotationAction.action();
            }
        }

        public void RotationInTimeWithVector(Vector3 target, float second)
        {
            if (instRotation != null)
            {
                StopCoroutine(instRotation);
            }
            instRotation = StartCoroutine(RotationInTimeWithVector_Coroutine(target, second));
        }
        IEnumerator RotationInTimeWithVector_Coroutine(Vector3 target, float second)
        {
            float rate = 1 / second;
            float index = 0;
            Quaternion startRotation = t.rotation;
            // Euler angles in degrees are converted once, so 370 and 10 on one axis give the same
            // goal.
            Quaternion targetRotation = Quaternion.Euler(target);
            while (index < 1)
            {
                if (t == null)
                {
                    Destroy(gameObject);
                    yield break;
                }
                t.rotation = Quaternion.Lerp(startRotation, targetRotation, index);
                index += rate * Time.deltaTime;
                yield return 0;
            }
            if (t == null)
            {
                Destroy(gameObject);
                yield break;
            }
            t.rotation = targetRotation;
            if (rotationAction.action != null)
            {
                rotationAction.action();
            }
        }
        /// <summary>
        /// Lerps t.localScale toward target.localScale, re-read each frame, through instScale and
        /// scaleAction.
        /// </summary>
        public void ScaleInTime(Transform target, float second)
        {
            if (instScale != null)
            {
                StopCoroutine(instScale);
            }
            instScale = StartCoroutine(ScaleInTime_Coroutine(target, second));
        }
        IEnumerator ScaleInTime_Coroutine(Transform target, float second)
        {
            float rate = 1 / second;
            float index = 0;
            Vector3 startScale = t.localScale;
            while (index < 1)
            {
                if (t == null)
                {
                    Destroy(gameObject);
                    yield break;
                }
                t.localScale = Vector3.Lerp(startScale, target.localScale, index);
                index += rate * Time.deltaTime;
                yield return 0;
            }
            if (t == null)
            {
                Destroy(gameObject);
                yield break;
            }
            t.localScale = target.localScale;
            if (scaleAction.action != null)
            {
                scaleAction.action();
            }
        }
        public void ScaleInTime_Vector(Vector3 target, float second)
        {
            // A NullReferenceException caught here logs t's name, or an empty name when t is gone,
            // and destroys this helper instead of passing the exception on.
            try
            {
                if (instScale != null)
                {
                    StopCoroutine(instScale);
                }
                instScale = StartCoroutine(ScaleInTime_Coroutine_Vector(target, second));
            }
            catch (NullReferenceException)
            {
                Debug.Log("destroy obj "+(t != null ? t.name : string.Empty));
                Destroy(this.gameObject);
            }
            
        }
        IEnumerator ScaleInTime_Coroutine_Vector(Vector3 target, float second)
        {
            float rate = 1 / second;
            float index = 0;
            Vector3 startScale = t.localScale;
            while (index < 1)
            {
                if (t == null)
                {
                    Destroy(gameObject);
                    yield break;
                }                
                t.localScale = Vector3.Lerp(startScale, target, index);
                index += rate * Time.deltaTime;
                yield return 0;
            }
            if (t == null)
            {
                Destroy(gameObject);
                yield break;
            }
            t.localScale = target;
            if (scaleAction.action != null)
            {
                scaleAction.action();
            }
        }
        /// <summary>
        /// Pulses out to target.localScale and back to the starting scale, then restarts; only
        /// StopScaleInTime, another scale call, StopMove or losing t ends it.
        /// </summary>
        public void LoopScaleInTime(Transform target, float second)
        {
            if (instScale != null)
            {
                StopCoroutine(instScale);
            }
            instScale = StartCoroutine(LoopScaleInTime_Coroutine(target, second));
        }
        IEnumerator LoopScaleInTime_Coroutine(Transform target, float second)
        {
            // Each half takes second / 2, so one full cycle lasts second. Example: second = 1
            // gives rate 2, 0.5 s out and 0.5 s back.
            float rate = 2 / second;
            float index = 0;
            Vector3 startScale = t.localScale;
            while (index < 1)
            {
                if (t == null)
                {
                    Destroy(gameObject);
                    yield break;
                }
                t.localScale = Vector3.Lerp(startScale, target.localScale, index);
                index += rate * Time.deltaTime;
                yield return 0;
            }
            index = 0;
            // The return goal is the scale this pass began with, saved before startScale is reused
            // for the second half.
            Vector3 newTarget = startScale;
            if (t == null)
            {
                Destroy(gameObject);
                yield break;
            }
            // The second half starts wherever the first half stopped, just short of target, since
            // there is no snap between halves.
            startScale = t.localScale;
            while (index < 1)
            {
                if (t == null)
                {
                    Destroy(gameObject);
                    yield break;
                }
                t.localScale = Vector3.Lerp(startScale, newTarget, index);
                index += rate * Time.deltaTime;
                yield return 0;
            }
            if (t == null)
            {
                Destroy(gameObject);
                yield break;
            }
            t.localScale = newTarget;
            if (scaleAction.action != null)
            {
                scaleAction.action();
            }
            // scaleAction fires once per full cycle; the next pass is stored in instScale so
            // StopScaleInTime can stop it, and it captures its start from the newTarget just
            // snapped to.
            instScale = StartCoroutine(LoopScaleInTime_Coroutine(target, second));
        }
        public void LoopScaleInTimeWithVector(Vector3 target, float second)
        {
            if (instScale != null)
            {
                StopCoroutine(instScale);
            }
            instScale = StartCoroutine(LoopScaleInTimeWithVector_Coroutine(target, second));
        }
        IEnumerator LoopScaleInTimeWithVector_Coroutine(Vector3 target, float second)
        {
            // Same pulse toward a fixed scale vector; rate and restart work as in
            // LoopScaleInTime_Coroutine.
            float rate = 2 / second;
            float index = 0;
            Vector3 startScale = t.localScale;
            while (index < 1)
            {
                if (t == null)
                {
                    Destroy(gameObject);
                    yield break;
                }
                t.localScale = Vector3.Lerp(startScale, target, index);
                index += rate * Time.deltaTime;
                yield return 0;
            }
            index = 0;
            Vector3 newTarget = startScale;
            if (t == null)
            {
                Destroy(gameObject);
                yield break;
            }
            startScale = t.localScale;
            while (index < 1)
            {
                if (t == null)
                {
                    Destroy(gameObject);
                    yield break;
                }
                t.localScale = Vector3.Lerp(startScale, newTarget, index);
                index += rate * Time.deltaTime;
                yield return 0;
            }
            if (t == null)
            {
                Destroy(gameObject);
                yield break;
            }
            t.localScale = newTarget;
            if (scaleAction.action != null)
            {
                scaleAction.action();
            }
            instScale = StartCoroutine(LoopScaleInTimeWithVector_Coroutine(target, second));
        }
        /// <summary>
        /// Only stops the scale slot; t keeps the scale it has reached and scaleAction is not
        /// called.
        /// </summary>
        public void StopScaleInTime()
        {
            if (instScale != null)
            {
                StopCoroutine(instScale);
            }
        }
        /// <summary>
        /// Mutable holder for one optional end callback; tweens test action for null, so an empty
        /// holder means no callback.
        /// </summary>
        public class ObjectAction
        {
            public Action action;
            public void SetAction(Action action)
            {
                this.action = action;
            }
        }
    }
}
