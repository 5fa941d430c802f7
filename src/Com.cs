using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

public class com {

	/// <summary>
	/// Static helpers that scale elapsed time by one global speed factor shared by every caller.
	/// </summary>
	public class time {
		static float TimeSpeed = 1.0f;
		/// <summary>
		/// Counts a timer down by this frame's scaled delta and clamps it at zero, so a finished
		/// timer stays at 0 and does not go negative.
		/// </summary>
		public static float dec(ref float currentTime) {
			currentTime = currentTime - td ();
			if (currentTime < 0)
				currentTime = 0;
			return currentTime;
		}

		/// <summary>
		/// Scaled frame delta: at 60 fps with speed 0.5, 0.0167 * 0.5 = about 0.0083 seconds.
		/// </summary>
		public static float td() {
			return Time.deltaTime * TimeSpeed;
		}

		public static float speed() {
			return TimeSpeed;
		}

		/// <summary>
		/// Affects every caller of td() and dec() at once; 0 freezes scaled timers, negative values
		/// run them backwards.
		/// </summary>
		public static void setSpeed(float speed) {
			TimeSpeed = speed;
		}
	}

	public class math {
		/// <summary>
		/// Angle constants in radians, for example Deg90 = 90/180 * pi = about 1.5708.
		/// </summary>
		public const float Deg30 = 30.0f/180.0f * Mathf.PI;
		public const float Deg45 = 45.0f/180.0f * Mathf.PI;
		public const float Deg60 = 60.0f/180.0f * Mathf.PI;
		public const float Deg90 = 90.0f/180.0f * Mathf.PI;

        /// <summary>
        /// Interpolates a value in range [0,1] from an arbitrary range.
        /// 
        /// normalizeInRange(4,2,10)=0.25f
        /// normalizeInRange(-1, 0, 10)=0.0f
        /// normalizeInRange(100, 0, 10)=1.0f
        /// </summary>
        /// <param name="val">Value we are normalizing.</param>
        /// <param name="low">Lower bound of the value.</param>
        /// <param name="high">High bound of the value.</param>
        /// returns Normalized value in relation to bounds.
		public static float normalizeInRange(float val, float low, float high) {
			// Clamping first keeps the result within [0,1] even for values outside the bounds.
			if (val<low)
				val = low;
			else if (val>high)
				val = high;
			// When high equals low the range is zero and the division gives NaN.
			float range = high-low;
			return (val - low)/range;
		}
	}

	public class rand {
		public static void reseed() {
			// The seed is a product of minute, second and millisecond, so it is 0 whenever any of
			// them is 0.
			UnityEngine.Random.seed = DateTime.Now.Minute * DateTime.Now.Second * DateTime.Now.Millisecond;
		}

		public static void seed(int seed) {
			UnityEngine.Random.seed = seed;
		}

		/// <summary>
		/// Zero or negative probabilities never succeed; p &gt;= 1 always succeeds because the roll
		/// never exceeds 1.
		/// </summary>
		public static bool prob(float p) {
			if (p<=0)
				return false;
			else
				return UnityEngine.Random.Range(0f,1f)<=p;
		}
	}

	public class inter {
		/// <summary>
		/// Easing curve signature: t is elapsed time, b the start value, c the total change and d
		/// the duration; t=0 gives b and t=d gives b+c.
		/// </summary>
		public delegate float type(float t, float b, float c, float d);
		
		public static float linear(float t, float b, float c, float d) {
			return	c * t / d + b;
		}
		public static float quadraticI(float t, float b, float c, float d) {
			t /= d;
			return	c * t * t + b;
		}
		public static float quadraticO(float t, float b, float c, float d) {
			t /= d;
			return	-c * t * (t- 2) + b;
		}
		public static float quadraticIO(float t, float b, float c, float d) {
			// The in-out curves halve the duration so t runs 0..2; below 1 is the ease-in half,
			// the rest is the mirrored ease-out half.
			t /= d / 2;
			if (t < 1) return c / 2 * t * t + b;
			// Shifts t into 0..1 for the second half; at t=2 the result is -c/2*(1*(-1)-1)+b =
			// b+c.
			t--;
			return	-c / 2 * (t * (t - 2) - 1) + b;
		}
		public static float cubicI(float t, float b, float c, float d) {
			t /= d;
			return	c * t * t * t + b;
		}
		public static float cubicO(float t, float b, float c, float d) {
			t /= d;
			t--;
			return	c * (t * t * t + 1) + b;
		}
		public static float cubicIO(float t, float b, float c, float d) {
			t /= d / 2;
			if (t < 1) return c / 2 * t * t * t + b;
			// Shifts t into -1..0 so the cubic t*t*t+2 rises from 1 to 2, ending at b+c.
			t -= 2;
			return	c / 2 * (t * t * t + 2) + b;
		}
		public static float quarticI(float t, float b, float c, float d) {
			t /= d;
			return	c * t * t * t * t + b;
		}
		public static float quarticO(float t, float b, float c, float d) {
			t /= d;
			t--;
			return	-c * (t * t * t * t - 1) + b;
		}
		public static float quarticIO(float t, float b, float c, float d) {
			t /= d / 2;
			if (t < 1) return c / 2 * t * t * t * t + b;
			t -= 2;
			return	-c / 2 * (t * t * t * t - 2) + b;
		}
		public static float quinticI(float t, float b, float c, float d) {
			t /= d;
			return	c * t * t * t * t * t + b;
		}
		public static float quinticO(float t, float b, float c, float d) {
			t /= d;
			t--;
			return	c * (t * t * t * t * t + 1) + b;
		}
		public static float quinticIO(float t, float b, float c, float d) {
			t /= d / 2;
			if (t < 1) return c / 2 * t * t * t * t * t + b;
			t -= 2;
			return	c / 2 * (t * t * t * t * t + 2) + b;
		}
		public static float sinI(float t, float b, float c, float d) {
			return	-c * Mathf.Cos(t / d * (Mathf.PI / 2)) + c + b;
		}
		public static float sinO(float t, float b, float c, float d) {
			return	c * Mathf.Sin(t / d * (Mathf.PI / 2)) + b;
		}
		public static float sinIO(float t, float b, float c, float d) {
			return	-c / 2 * (Mathf.Cos(Mathf.PI * t / d) - 1) + b;
		}
		public static float expI(float t, float b, float c, float d) {
			// Exponential curves never reach their endpoints exactly: at t=0 this gives b +
			// c*2^-10, about b + 0.001c.
			return	c * Mathf.Pow(2, 10 * (t / d - 1)) + b;
		}
		public static float expO(float t, float b, float c, float d) {
			return	c * (-Mathf.Pow(2, -10 * t / d) + 1) + b;
		}
		public static float expIO(float t, float b, float c, float d) {
			t /= d / 2;
			if (t < 1) return	c / 2 * Mathf.Pow(2, 10 * (t - 1)) + b;
			t--;
			return	c / 2 * (-Mathf.Pow(2, -10 * t) + 2) + b;
		}
		public static float circI(float t, float b, float c, float d) {
			t /= d;
			// Valid only for t in [0,d]; outside it the square root argument is negative and the
			// result is NaN.
			return	-c * (Mathf.Sqrt(1 - t * t) - 1) + b;
		}
		public static float circO(float t, float b, float c, float d) {
			t /= d;
			t--;
			return	c * Mathf.Sqrt(1 - t * t) + b;
		}
		public static float circIO(float t, float b, float c, float d) {
			t /= d / 2;
			if (t < 1) return	-c / 2 * (Mathf.Sqrt(1 - t * t) - 1) + b;
			t -= 2;
			return	c / 2 * (Mathf.Sqrt(1 - t * t) + 1) + b;
		}
	}

	public class xform {
		/// <summary>
		/// Rotates pt about center by angle in radians, counter-clockwise for positive angles.
		/// </summary>
		public static Vector2 rotatePoint(Vector2 pt, Vector2 center, float angle){
			float Sin = Mathf.Sin(angle);
			float Cos = Mathf.Cos(angle);
			pt.x -= center.x;
			pt.y -= center.y;
			// Standard 2D rotation applied after translating to the origin; the centre offset is
			// added back afterwards.
			Vector2 rotated = new Vector2(pt.x * Cos - pt .y * Sin, pt .x * Sin + pt .y * Cos);
			return new Vector2(rotated.x + center.x, rotated.y + center.y);
		}

		/// <summary>
		/// Angle of v from the +x axis in degrees, mapped to [0,360), because Vector2.Angle alone
		/// returns only 0..180.
		/// </summary>
		public static float vectorAngle(Vector2 v) {
			float ang = Vector2.Angle(new Vector2(1, 0), v);
			if (v.y<0)
				ang = 360 - ang;
			return ang;
		}

		// https://answers.unity.com/questions/1195340/how-to-get-the-pure-rotation-around-the-up-axis.html
		public static float vectorAngleSigned(Vector3 a, Vector3 b, Vector3 n) {// angle in [-180,180]
			// Vector3.Angle is unsigned; the sign comes from which side of plane normal n the
			// cross product lies on.
			float angle = Vector3.Angle(a, b);
			// When a and b are parallel the cross product is zero and Mathf.Sign(0) returns 1, so
			// the result is positive.
			float sign = Mathf.Sign(Vector3.Dot(n,Vector3.Cross(a,b)));

			return angle * sign;
		}

		/// <summary>
		/// Wraps degrees into [0,360): -90 becomes 270 and 450 becomes 90.
		/// </summary>
		public static float angleAbsD(float a) {
			a %= 360.0f;
			if (a<0)
				a+=360.0f;
			return a;
		}

		/// <summary>
		/// Snaps to the nearest multiple of 90; boundaries round down, so 45 gives 0 and 135 gives
		/// 90.
		/// </summary>
		public static float getNearestStraightAngle(float angle) {
			float a = angleAbsD(angle);

			float res = 0;
			if (a>45 && a<=135){
				res = 90;
			}else if (a>135 && a<=225){
				res = 180;
			}else if (a>225 && a<=315){
				res = 270;
			}else {
				res = 0;
			}

			return res;
		}
	}

	public class go {
		/// <summary>
		/// Instantiates a copy of the GameObject.
		/// </summary>
		/// <param name="go">GameObject which to copy.</param>
		public static GameObject instantiate(GameObject go) {
			return GameObject.Instantiate(go);
		}

		/// <summary>
		/// Instantiates a copy of a GameObject and returns a generic component of the copy.
		/// </summary>
		/// <param name="go">GameObject which to copy.</param>
		/// <typeparam name="T">Component which to return.</typeparam>
		public static T instantiate<T> (GameObject go) where T: Component {
			return UnityEngine.Object.Instantiate(go).GetComponent<T>();
		}

		/// <summary>
		/// Instantiates and places the copy of a GameObject in a position.
		/// </summary>
		/// <param name="go">GameObject which to copy.</param>
		/// <param name="position">Position in which to place the GameObject.</param>
		public static GameObject instantiate(GameObject go, Vector3 position) {
			return (GameObject)GameObject.Instantiate(go,position,Quaternion.identity);
		}

		/// <summary>
		/// Instantiate a GameObject, place it, and return a generic component of the copy.
		/// </summary>
		/// <param name="go">GameObject which to copy.</param>
		/// <param name="position">Position in which to place the GameObject.</param>
		/// <returns>The generic component of the GameObject.</returns>
		public static T instantiate<T> (GameObject go, Vector3 position) where T: Component {
			return ((GameObject)GameObject.Instantiate(go,position,Quaternion.identity)).GetComponent<T>();
		}

		/// <summary>
		/// Instantiate a GameObject, place it, and rotate it by a quaternion.
		/// </summary>
		/// <param name="go">GameObject which to copy.</param>
		/// <param name="position">Position in which to place the copy of the GameObject.</param>
		/// <param name="rotation">Rotation by which to rotate the copy of the GameObject.</param>
		public static GameObject instantiate(GameObject go, Vector3 position, Quaternion rotation) {
			return (GameObject)GameObject.Instantiate(go,position,rotation);
		}

		/// <summary>
		/// Instantiate a GameObject, place it, rotate it by a quaternion, and return a component of the copy.
		/// </summary>
		/// <param name="go">GameObject which to copy.</param>
		/// <param name="position">Position in which to place the copy of the GameObject.</param>
		/// <param name="rotation">Rotation by which to rotate the copy of the GameObject.</param>
		/// <typeparam name="T">Component which to return.</typeparam>
		public static T instantiate<T> (GameObject go, Vector3 position, Quaternion rotation) where T: Component {
			return ((GameObject)GameObject.Instantiate(go,position,rotation)).GetComponent<T>();
		}

		/// <summary>
		/// Enables or disables all children of a transform.
		/// </summary>
		/// <param name="t">Transform of the children.</param>
		/// <param name="active">Active state of the children.</param>
		public static void enableChildren(Transform t, bool active) {
			for (int i=0; i<t.childCount; ++i)
				t.GetChild(i).gameObject.SetActive(active);
		}

		/// <summary>
		/// Enables only the given child of a group and disables the others.
		/// </summary>
		/// <param name="group">Transform of the group.</param>
		/// <param name="t">Transform of the child.</param>
		public static void enableChildExclusive(Transform group, Transform t) {
			for (int i=0; i<group.childCount; ++i) {
				Transform child = group.GetChild(i);
				child.gameObject.SetActive(child==t);
			}
		}

		/// <summary>
		/// Enables only the child of a group at the given index and disables the others.
		/// </summary>
		/// <param name="group">Transform of the group.</param>
		/// <param name="childIndex">Index of the child.</param>
		public static void enableChildExclusive(Transform group, int childIndex) {
			for (int i=0; i<group.childCount; ++i) {
				GameObject child = group.GetChild(i).gameObject;
				child.SetActive(childIndex == i);
			}
		}

		/// <summary>
		/// Enables or disables an array of transforms.
		/// </summary>
		/// <param name="objects">Transforms to be enabled or disabled.</param>
		/// <param name="doEnable">Active state of the transforms.</param>
		public static void enableArray(Transform[] objects, bool doEnable) {
			foreach (Transform t in objects)
				t.gameObject.SetActive(doEnable);
		}

		/// <summary>
		/// Destroy the children of a transform.
		/// </summary>
		/// <param name="t">Parent of the children to destroy.</param>
		public static void clearGroup(Transform t) {
			// Iterates backwards so the child indices still to be visited are unchanged when the
			// loop moves on.
			for (int i = t.childCount-1; i >= 0; i--)
				UnityEngine.Object.Destroy (t.GetChild(i).gameObject);
		}

		/// <summary>
		/// Destroys the children of a transform immediately.
		/// </summary>
		/// <param name="t">Parent of the children to destroy.</param>
		public static void clearGroupImmediate(Transform t) {
			// DestroyImmediate removes the child from the list at once, so the loop must run from
			// the last index down.
			for (int i = t.childCount-1; i >= 0; i--)
				UnityEngine.Object.DestroyImmediate (t.GetChild(i).gameObject);
		}

		/// <summary>
		/// Destroys the children of a GameObject that has a specific component immediately.
		/// </summary>
		/// <param name="t">Parent of the children to destroy.</param>
		/// <typeparam name="T">Component to with which to filter the children.</typeparam>
		public static void clearGroupImmediate<T> (Transform t) where T: Component {
			// Includes inactive children, and also the parent itself if it carries T. One destroyed
			// with its ancestor is skipped.
			T[] objects = t.gameObject.GetComponentsInChildren<T>(true);
			foreach (T c in objects)
				if (c)
					UnityEngine.Object.DestroyImmediate (c.gameObject);
		}

		/// <summary>
		/// Reparents the children of one transform into a new transform.
		/// </summary>
		/// <param name="from">Transform from which to take the children.</param>
		/// <param name="to">Transform to which to add the children.</param>
		public static void reparentChildren(Transform from, Transform to) {
			// Each reparent removes index 0 from the source, so the loop always takes the new
			// first child until none are left.
			while(from.childCount > 0)
				from.GetChild(0).parent = to;
		}

		/// <summary>
		/// Parent a transform and match its Z position with the new parent.
		/// </summary>
		/// <param name="t">Tranform to parent with the parent.</param>
		/// <param name="parent">Transform parent of the first transform.</param>
		public static void parentAndMatchZ(Transform t, Transform parent) {
			// The parent is set first; position stays in world space, so only z changes to the
			// parent's z.
			t.parent = parent;
			t.position = new Vector3(t.position.x, t.position.y, parent.position.z);
		}

		/// <summary>
		/// Remove all components of a specific type from a GameObject and its children.
		/// </summary>
		/// <param name="go">Parent of the children to check.</param>
		/// <typeparam name="T">Generic with which to filter the components.</typeparam>
		public static void removeAllComponents<T>(GameObject go) where T: Component {
			// Inactive children are skipped because no includeInactive flag is passed; Destroy
			// takes effect at the end of the frame.
			Component[] components = go.GetComponentsInChildren<T>();
			for (int i=0; i<components.Length; ++i)
				UnityEngine.Object.Destroy(components[i]);
		}

		/// <summary>
		/// Removes duplicate objects from a list.
		/// </summary>
		/// <param name="list">List to filter.</param>
		/// <returns>List of unique objects of the GameObject.</returns>
		public static System.Collections.Generic.List<GameObject> filterUnique(System.Collections.Generic.List<GameObject> list) {
			Debug.LogWarning("filterUnique(): Never tested.");
			System.Collections.Generic.List<GameObject> res = new System.Collections.Generic.List<GameObject>();
			// Contains makes this O(n^2) but keeps the first occurrence order.
			foreach (GameObject o in list)
				if (!res.Contains(o))
					res.Add(o);
			return res;
		}

		/// <summary>
		/// Returns a list of all GameObjects whose layer is in the layer mask.
		/// </summary>
		/// <param name="layerMask">The layer mask with which to filter.</param>
		/// <returns>List of all GameObjects matching the layer filter.</returns>
		public static System.Collections.Generic.List<GameObject> getLayerObjects(int layerMask){
			GameObject[] gameObjects= GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
			System.Collections.Generic.List<GameObject> layerObjects = new System.Collections.Generic.List<GameObject>();
			for (int i =0; i < gameObjects.Length; i++) {
				// Converts the object's layer index into its single-bit mask and tests it against
				// layerMask.
				if (((1 << gameObjects[i].layer) & layerMask) != 0) {
					layerObjects.Add(gameObjects[i]);
				}
			}
			return layerObjects;
		}

		/// <summary>
		/// Returns the bounds of a given gameObject.
		/// </summary>
		/// <param name="go">GameObject to return the bounds of.</param>
		/// <returns>Bounds of the GameObject.</returns>
		public static Bounds getBounds (GameObject go){
			// With no renderers the result is an empty Bounds at the origin.
			Renderer[] rendererers = go.GetComponentsInChildren<Renderer>();
			Bounds bounds = new Bounds();
			if (rendererers.Length > 0) {
				// Starts from the first renderer's bounds rather than an empty Bounds, so the
				// origin is not pulled into the result.
				bounds = rendererers [0].bounds;
				foreach (Renderer r in rendererers) {
					bounds.Encapsulate (r.bounds);
				}
			}
			return bounds;

		}
	}

	public class animation {

		public static  void randomizeTimes(UnityEngine.Animation anim) {
			foreach (AnimationState t in anim)
				t.normalizedTime = UnityEngine.Random.Range(0.0f, 1.0f);
		}

		/// <summary>
		/// Animation exposes its states only by enumeration, so the count is taken by walking them.
		/// </summary>
		public static int count(UnityEngine.Animation anim) {
			int res = 0;
			foreach (AnimationState t in anim)
				++res;
			return res;
		}

		public static void playAtSpeed(UnityEngine.Animation anim, string clip, float speed) {
			// A null clip plays the default clip; its speed is set through its state name first.
			if (clip==null)
				if (anim.clip) {
					anim[anim.clip.name].speed = speed;
					anim.Play();
				}else
					Debug.LogWarning("Trying to play unspecified animation without default clip set.");
			else {
				anim[clip].speed = speed;
				anim.Play(clip);
			}
		}

		public static void playFromTime(UnityEngine.Animation anim, string clip, float normalTime) {
			// With a null clip, anim.clip must be set or this throws.
			if (clip==null)
				clip = anim.clip.name;
			anim[clip].normalizedTime = normalTime;
			anim.Play(clip);
		}

		public static void playFromRandomTime(UnityEngine.Animation anim, string clip) {
			playFromTime(anim, clip, UnityEngine.Random.Range(0f,1f));
		}

		public static void playRandom(UnityEngine.Animation anim) {
			// Picks a uniform index in [0,size) and walks the enumeration up to it, since states
			// cannot be indexed directly.
			int size = count(anim);
			if (size>0){
				int index = UnityEngine.Random.Range(0,size);
				int i = 0;
				foreach (AnimationState t in anim) {
					if (i==index) {
						anim.Play(t.name);
						break;
					}
					++i;
				}
			}
		}

		/// <summary>
		/// An index outside the range plays nothing.
		/// </summary>
		public static void play(UnityEngine.Animation anim, int index) {
			int i = 0;
			foreach (AnimationState t in anim) {
				if (i==index) {
					anim.Play(t.name);
					break;
				}
				++i;
			}
		}
		
	}

	public class col {
		/// <summary>
		/// Unpacks 0xRRGGBBAA, with red in the high byte; 0xFF000080 gives r=255, g=0, b=0, a=128.
		/// </summary>
		public static Color32 Color32FromInt (int val) {
			Color32 res;
			res.r = (byte)(255 & (val>>24));
			res.g = (byte)(255 & (val>>16));
			res.b = (byte)(255 & (val>>8));
			res.a = (byte)(255 & val);
			return res;
		}
	}
	public class surf {
		public static Renderer[] getRenderers(GameObject go, bool activeComponents = true) {
			return go.GetComponentsInChildren<Renderer>(activeComponents);
		}

		public static Renderer[] getRenderers(Transform t, bool activeComponents = true) {
			return getRenderers(t.gameObject, activeComponents);
		}

		/// <summary>
		/// Skips materials without a _Color property, and keeps the existing rgb.
		/// </summary>
		public static void setAlpha(Material m, float alpha) {
			if (m.HasProperty("_Color"))
				m.SetColor("_Color", new Color(m.color.r,m.color.g,m.color.b,alpha));
		}

		public static void setAlpha(GameObject go, float alpha) {
			Renderer[] rends =go.GetComponentsInChildren<Renderer>();
			for (int i=0; i<rends.Length; ++i) {
				// Renderer.material creates a per-renderer material instance, so other objects
				// sharing the asset are not changed.
				if (rends[i].material!=null)
					setAlpha(rends[i].material, alpha);
			}
		}
		
		public static void setColor(Transform t, Color col) {
			Renderer[] rends =t.gameObject.GetComponentsInChildren<Renderer>();
			for (int i=0; i<rends.Length; ++i) {
				if (rends[i].material!=null)
					rends[i].material.color = col;
			}
		}

		public static void setColor(Renderer[] renderers, Color col) {
			for (int i=0; i<renderers.Length; ++i) {
				if (renderers[i].material!=null)
					renderers[i].material.color = col;
			}
		}

		public static  Texture getTexture(Transform t, string textureProperty = "_MainTex") {
			Renderer r = t.GetComponent<Renderer>();
			if (r && r.sharedMaterial)
				return r.sharedMaterial.GetTexture(textureProperty);
			return null;
		}

		/// <summary>
		/// Returns how many textures were changed; it looks only at descendants, not at t itself.
		/// </summary>
		public static int setMipMapBias(Transform t, float bias, bool recursivelyInChildren = true) {
			int res = 0;
			for (int i=0; i<t.childCount; ++i) {
				Transform c = t.GetChild(i);
				Texture texture = getTexture(c);
				if (texture) {
					texture.mipMapBias = bias;
					++res;
				}
				// The recursive call falls back to the default recursion setting instead of
				// passing the flag on.
				if (recursivelyInChildren)
					res += setMipMapBias(c, bias);
			}
			return res;
		}
	}
	
	public class crypto {
		public static String encodeStringBase64(String plainText) {
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(plainText);
			return System.Convert.ToBase64String (bytes);
		}

		public static String decodeStringBase64(String base64EncodedData) {
			byte[] bytes = System.Convert.FromBase64String(base64EncodedData);
			return System.Text.Encoding.UTF8.GetString(bytes);
		}

		/// <summary>
		/// Adler-32 over UTF-16 code units rather than bytes, so non-ASCII text differs from a
		/// byte-based Adler-32; 65521 is the largest prime below 2^16.
		/// </summary>
		public static uint generateAdler32Checksum(string str)
		{
			uint s1 = 1;
			uint s2 = 0;
			
			for (int n = 0; n < str.Length; n++) {
				s1 = (s1 + str[n])%65521;
				s2 = (s2 + s1)%65521;
			}     
			// The high 16 bits hold s2 and the low 16 bits hold s1; an empty string gives 1.
			return (s2 << 16) + s1;
		}
	}

	// reflection
	public class rf {
		public delegate void ProcessObject<T>(T t);
		/// <summary>
		/// Applies proc to the value of every public instance field whose declared type is exactly
		/// T; subclasses are not matched.
		/// </summary>
		public static void processFields<T> (object o, ProcessObject<T> proc) {
			FieldInfo[] fields = o.GetType().GetFields();
			for (int i=0; i<fields.Length; ++i) {
				if (fields[i].FieldType == typeof(T)) {
					proc((T)fields[i].GetValue(o));
				}
			}
		}
	}

	public class platform {
		public static int androidSdkVersion() {
			// Only works on Android; elsewhere AndroidJavaClass cannot reach the Java class.
			using (var version = new AndroidJavaClass("android.os.Build$VERSION")) {
				return version.GetStatic<int>("SDK_INT");
			}
		}
	}

	public delegate void Action();
}
