/* Stand-in for the native ARWrapper marker tracker (libARWrapper), which can't be had here: keeps the markers,
   the projection and the frames it is given, finds no marker in them, and reports a marker as seen only when the
   host says so through hostSetMarker. */
#include <stdlib.h>
#include <string.h>
#include <ctype.h>

#define MAX_MARKERS 64

static int arucoCount;
static int naturalCount;
static int markerType = 1; /* 0 natural, 1 aruco */
static double projection[16];
static int threadStarted;
static float unityTime;
static int frameWidth, frameHeight;

/* What the host says the camera sees, per marker index: kept across release, as it stands for the world. */
static int seen[MAX_MARKERS];
static double pose[MAX_MARKERS][7]; /* x, y, z, qx, qy, qz, qw */

void addArucoMarker(const void *markerYaml, int length) { arucoCount++; }
void addNaturalMarker(int width, int height, const void *pixels) { naturalCount++; }
void clearArucoMarkers(void) { arucoCount = 0; }
void clearNaturalMarkers(void) { naturalCount = 0; }

void release(void)
{
    arucoCount = 0;
    naturalCount = 0;
    threadStarted = 0;
}

void startThread(void) { threadStarted = 1; }
void setMarkerType(int type) { markerType = type; }
void setTimeFromUnity(float t) { unityTime = t; }

void updateTexture(int width, int height, const void *pixels)
{
    frameWidth = width;
    frameHeight = height;
}

int getMarkersCount(void) { return markerType == 1 ? arucoCount : naturalCount; }

static int known(int i) { return i >= 0 && i < getMarkersCount() && i < MAX_MARKERS; }

int isBoardDetected(int i) { return known(i) && seen[i]; }

static double poseValue(int i, int k) { return isBoardDetected(i) ? pose[i][k] : (k == 6 ? 1.0 : 0.0); }
double getXPos(int i) { return poseValue(i, 0); }
double getYPos(int i) { return poseValue(i, 1); }
double getZPos(int i) { return poseValue(i, 2); }
double getXRot(int i) { return poseValue(i, 3); }
double getYRot(int i) { return poseValue(i, 4); }
double getZRot(int i) { return poseValue(i, 5); }
double getWRot(int i) { return poseValue(i, 6); }

/* The host's word in place of a camera: marker i is in view at that pose, or not. */
void hostSetMarker(int i, int detected, double x, double y, double z, double qx, double qy, double qz, double qw)
{
    if (i < 0 || i >= MAX_MARKERS)
        return;
    seen[i] = detected;
    pose[i][0] = x; pose[i][1] = y; pose[i][2] = z;
    pose[i][3] = qx; pose[i][4] = qy; pose[i][5] = qz; pose[i][6] = qw;
}

/* Reads "key: number" from OpenCV calibration YAML text; def when missing. */
static double yamlNumber(const char *text, const char *key, double def)
{
    const char *p = strstr(text, key);
    return p ? strtod(p + strlen(key), NULL) : def;
}

/* The OpenGL projection (column-major, 16 values) of the calibrated camera: focal lengths and centre from the
   calibration's camera_matrix when given, else a camera as wide as the screen. invert turns the image's
   downward y into the view's upward y. */
void createProjectionMatrix(const void *calibration, int length, int screenWidth, int screenHeight,
                            double zNear, double zFar, int invert)
{
    char *text = malloc(length + 1);
    memcpy(text, calibration, length);
    text[length] = 0;
    double w = yamlNumber(text, "image_width:", screenWidth);
    double h = yamlNumber(text, "image_height:", screenHeight);
    double fx = w > h ? w : h, fy = fx, cx = w / 2, cy = h / 2;
    const char *m = strstr(text, "camera_matrix");
    if (m && (m = strstr(m, "data:")) && (m = strchr(m, '[')))
    {
        char *end;
        double k[9];
        int n;
        for (m++, n = 0; n < 9; n++)
        {
            k[n] = strtod(m, &end);
            if (end == m)
                break;
            for (m = end; *m == ',' || isspace((unsigned char)*m); m++)
                ;
        }
        if (n == 9)
        {
            fx = k[0]; cx = k[2]; fy = k[4]; cy = k[5];
        }
    }
    free(text);
    memset(projection, 0, sizeof projection);
    projection[0] = 2 * fx / w;
    projection[5] = 2 * fy / h;
    projection[8] = 1 - 2 * cx / w;
    projection[9] = invert ? 1 - 2 * cy / h : 2 * cy / h - 1;
    projection[10] = -(zFar + zNear) / (zFar - zNear);
    projection[11] = -1;
    projection[14] = -2 * zFar * zNear / (zFar - zNear);
}

double getProjectionMatrix(int i) { return i >= 0 && i < 16 ? projection[i] : 0; }

/* Flips an RGBA frame in place as OpenCV's flip does: 0 about the x axis, > 0 about the y axis, < 0 both. */
void flipTexture(int flipCode, int width, int height, void *pixels)
{
    unsigned int *p = pixels, t;
    int x, y;
    if (flipCode <= 0)
        for (y = 0; y < height / 2; y++)
            for (x = 0; x < width; x++)
            {
                t = p[y * width + x];
                p[y * width + x] = p[(height - 1 - y) * width + x];
                p[(height - 1 - y) * width + x] = t;
            }
    if (flipCode != 0)
        for (y = 0; y < height; y++)
            for (x = 0; x < width / 2; x++)
            {
                t = p[y * width + x];
                p[y * width + x] = p[y * width + width - 1 - x];
                p[y * width + width - 1 - x] = t;
            }
}
