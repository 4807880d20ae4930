/*
 * Applies wind force to its rigidbody by casting a grid of parallel rays toward the object on
 * every physics step and pushing at each point where a ray strikes this object. The grid starts
 * distance units upwind and is sized from the object's extents turned into the wind, with rays
 * spaced by spacing. Each hit adds a drag-style force built from air density, the square of the
 * wind speed and one grid cell's area, scaled by how squarely the ray meets the surface. A sine
 * gust varies the speed over time.
 */
using Battlehub.RTEditor;
using UnityEngine;

namespace GalraTix
{
    [DisallowMultipleComponent]
    public class WindTarget : MonoBehaviour
    {
        [Range(0.1f, 5)]
        [SerializeField]
        private float spacing = 1;

        [Range(10, 100)]
        [SerializeField]
        private float distance = 50;

        [SerializeField]
        private float direction;

        [Range(0, 100)]
        [SerializeField]
        private float windSpeed;
        public float WindSpeed { get; private set; }
        private float gustInterval = 30;
        private float gustSpeed;
        private float gustPercentage = 0.1f;
        private float airDensity = 1.225f;
        public RiggingBuilder riggingBuilder;

        [SerializeField]
        private int hits;
        private Vector3 size;
        private Rigidbody rb;
        private int horizontalSteps;
        private int verticalSteps;
        private int height;
        private int width;

        private void OnEnable()
        {
            rb = GetComponent<Rigidbody>();
            size = Utilities.GetObjectLHW(gameObject);

            // Spacing is capped at a quarter of the smallest extent, then floored at 0.1. For
            // example, extents of 2, 1 and 3 reduce a spacing of 1 to 0.25.
            float minSize = Mathf.Min(size.x, size.y, size.z);

            if (spacing > minSize * 0.25f && Mathf.Abs(minSize) > 0)
                spacing = minSize * 0.25f;

            spacing = Mathf.Max(spacing, 0.1f);
        }

        /// <summary>
        /// Draw the wind and target area.
        /// </summary>
        private void OnDrawGizmos()
        {
            Vector3 dir = WindDirection().normalized;
            Vector3 up = Vector3.Cross(dir, Vector3.up).normalized;
            // Gizmos reuse the grid size from the last FixedUpdate. Before wind has been applied
            // the step counts are zero, so nothing is drawn.
            Vector3 rayStart = transform.position - dir * distance - up * width * 0.5f - Vector3.up * height * 0.5f;

            Gizmos.color = Color.red;
            for (int i = 0; i < horizontalSteps; i++)
                for (int j = 0; j < verticalSteps; j++)
                    Gizmos.DrawRay(rayStart + up * i * spacing + Vector3.up * j * spacing, dir * 10);
        }

        private void FixedUpdate()
        {
            // With no wind and no gust, no rays are cast and hits keeps its last value.
            if (windSpeed <= 0 && gustSpeed <= 0)
                return;

            if (rb == null)
                rb = GetComponent<Rigidbody>();

            Vector3 dir = WindDirection().normalized;
            // Crossing the horizontal wind direction with world up gives the axis across the wind,
            // which spans the grid columns.
            Vector3 up = Vector3.Cross(dir, Vector3.up);

            height = Mathf.CeilToInt(GetHeight());
            width = Mathf.CeilToInt(GetWidth());

            Vector3 rayStart = transform.position - dir * distance - up * width * 0.5f - Vector3.up * height * 0.5f;

            // Both edges are included: a width of 3 with spacing 1 gives 4 columns.
            horizontalSteps = Mathf.CeilToInt(width / spacing) + 1;
            verticalSteps = Mathf.CeilToInt(height / spacing) + 1;

            hits = 0;

            for (int i = 0; i < horizontalSteps; i++)
            {
                for (int j = 0; j < verticalSteps; j++)
                {
                    Ray ray = new Ray(rayStart + up * i * spacing + Vector3.up * j * spacing, dir);

                    // Only the nearest collider along each ray counts, so rays blocked by other
                    // objects add no force.
                    if (Physics.Raycast(ray, out RaycastHit hitInfo))
                    {
                        if (hitInfo.transform.gameObject == gameObject)
                        {
                            hits++;
                            ApplyForce(ray, hitInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Find weather panel in scene, if it exist get the wind data and apply it.
        /// </summary>
        public void GetWindInfo()
        {
            WeatherPanel weatherPanel = FindFirstObjectByType<WeatherPanel>();

            if (weatherPanel == null)
                return;

            var (speed, direction) = weatherPanel.GetWindSpeedAndDirection();
            SetWind(speed, direction);
        }

        public void SetWind(float speed = 0, float direction = 0)
        {
            // The speed is multiplied by 0.44704, and the gust amplitude is a tenth of the result.
            // For example, an input of 10 gives 4.4704 and a gust of 0.44704.
            this.windSpeed = ConvertSpeedsToMetersPerSecond(speed);
            this.direction = direction;
            gustSpeed = windSpeed * gustPercentage;
        }

        private float ConvertSpeedsToMetersPerSecond(float speed)
        {
            return speed * 0.44704f;
        }

        /// <summary>
        /// Calculate wind direction vector.
        /// </summary>
        private Vector3 WindDirection()
        {
            // A direction of 0 degrees points along +z, and 90 degrees points along +x.
            return new Vector3(Mathf.Sin(direction * Mathf.Deg2Rad), 0, Mathf.Cos(direction * Mathf.Deg2Rad));
        }

        private void ApplyForce(Ray ray, RaycastHit point)
        {
            // Equals 1 when the ray meets a face head-on and falls toward 0 at grazing angles.
            float force = -Vector3.Dot(ray.direction, point.normal);

            if (gustInterval == 0)
            {
                // For example, spacing 1 and speed 10 give 0.5 × 1.225 × 1 × 100 = 61.25 before
                // the angle factor.
                force *= 0.5f * airDensity * spacing * spacing * windSpeed * windSpeed;  //0.5 * air density * area of 1 cube * wind speed^2
                WindSpeed = windSpeed;
            }
            else
            {
                // The speed swings by plus or minus gustSpeed over a gustInterval-second sine
                // period based on level time; the public WindSpeed exposes this value.
                WindSpeed = windSpeed + gustSpeed * Mathf.Sin(2 * Mathf.PI / gustInterval * Time.timeSinceLevelLoad);
                force *= 0.5f * airDensity * spacing * spacing * WindSpeed * WindSpeed;
            }

            if (riggingBuilder == null)
                rb.AddForceAtPosition(-force * point.normal, point.point, ForceMode.Force); //Force from wind
            else
                rb.AddForceAtPosition(-force * point.normal * riggingBuilder.MassNormalization, point.point, ForceMode.Force); //Force from wind
        }

        private float GetHeight()
        {
            // The vertical extent grows with z roll and x pitch by adding the rotated side
            // lengths, giving an estimate rather than exact bounds.
            return size.y + size.x * Mathf.Abs(Mathf.Sin(transform.eulerAngles.z * Mathf.Deg2Rad)) + size.z * Mathf.Abs(Mathf.Sin(transform.eulerAngles.x * Mathf.Deg2Rad));
        }

        private float GetWidth()
        {
            // Uses the yaw relative to the wind. At a difference of 0 the wind sees size.x, and at
            // 90 degrees it sees size.z.
            float angleDiff = transform.eulerAngles.y - direction;
            return size.x * Mathf.Abs(Mathf.Cos(angleDiff * Mathf.Deg2Rad)) + size.z * Mathf.Abs(Mathf.Sin(angleDiff * Mathf.Deg2Rad));
        }
    }
}
