/*
 * Stand-in for the Alberix tracker SDK's native library, alberix_c.dll.
 * The real SDK and its tracker hardware can't be had here. This file simulates one tracker with
 * two cameras and keeps real state, so that SolleLio.Alberix can be built, tested and tried: what
 * comes back is computed from what was passed in. It is no part of the binding and is not shipped.
 * Built by alberix_c.targets with the machine's cc into a project's output folder.
 */
#define _GNU_SOURCE
#include <float.h>
#include <math.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdbool.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

/* The order of ErrorStatus in SolleLio.Alberix. */
typedef enum
{
    PST_SUCCESS, PST_FAILURE, PST_NOT_INITIALIZED, PST_NOT_SUPPORTED, PST_OUT_OF_RANGE, PST_NOT_FOUND,
    PST_HTTP_ERROR, PST_OUT_OF_MEMORY, PST_NULL_REFERENCE, PST_IMAGE_RETRIEVAL_FAILURE, PST_INVALID_DATA,
    PST_ALREADY_EXISTS, PST_JSON_ERROR
} pst_error;

/* The order of TrackerMode in SolleLio.Alberix. */
typedef enum
{
    PST_MODE_PAUSED, PST_MODE_TRACKING
} pst_tracker_mode;

/* The order of StatusMessage in SolleLio.Alberix. */
typedef enum
{
    PST_STATUS_OK, PST_STATUS_NOT_CALIBRATED
} pst_status_message;

typedef struct
{
    void *tracker;
} pst_tracker;

typedef struct
{
    char **urls;
    size_t number_of_urls;
} pst_camera_urls;

typedef struct
{
    char url[128];
    int width;
    int height;
} pst_camera_info;

typedef struct
{
    char name[128];
    int id;
} pst_target;

typedef struct
{
    pst_target target;
    bool status;
} pst_target_status;

typedef struct
{
    float (*markers)[3];
    size_t number_of_markers;
} pst_target_markers;

typedef struct
{
    float min[3];
    float max[3];
} pst_tracking_region;

typedef struct
{
    pst_target target;
    float pose[16];
} pst_target_pose;

typedef struct
{
    double timestamp;
    unsigned int seqnumber;
    pst_target_pose *targetlist;
    size_t number_of_targets;
} pst_trackerdata;

typedef struct
{
    unsigned char **images;
    size_t number_of_images;
    unsigned int width;
    unsigned int height;
} pst_image;

struct listener
{
    void (*on_data)(const pst_trackerdata *data, pst_error status);
    void (*on_mode)(pst_tracker_mode mode, pst_error status);
};

struct target
{
    pst_target target;
    bool active;
    float (*markers)[3];
    size_t number_of_markers;
};

#define CAMERAS 2
#define CAMERA_WIDTH 640
#define CAMERA_HEIGHT 480
#define MIN_EXPOSURE 0.00001

static const double framerates[] = { 30, 60, 120 };

struct tracker
{
    unsigned generation;
    char config_path[4096];
    char grabber[128];
    bool calibrated;
    double fps;
    double exposure;
    bool filtering;
    double position_filter;
    double orientation_filter;
    bool tremor_filter;
    struct target *targets;
    size_t number_of_targets;
    float reference[16];
    pst_tracking_region region;
    bool image_transfer;
    struct timespec opened;
    unsigned int seqnumber;
    /* Guards the targets, the listeners and seqnumber against the tracking thread. */
    pthread_mutex_t lock;
    struct listener *listeners;
    size_t number_of_listeners;
    bool running;
    pthread_t thread;
};

/* Raised by pst_sdk_shutdown: a tracker opened before it is no longer initialized. */
static unsigned sdk_generation = 1;

static _Thread_local char last_error[512];

/* The SDK's services: kept, though the stand-in opens no server and shares no memory. */
static bool shared_memory;
static bool logging;
static struct
{
    bool enabled;
    char address[256];
    char port[8];
    int event_stream_retry_timeout;
} rest_server;

static pst_error fail(pst_error status, const char *format, ...)
{
    va_list args;
    va_start(args, format);
    vsnprintf(last_error, sizeof last_error, format, args);
    va_end(args);
    return status;
}

static pst_error get_tracker(const pst_tracker *handle, struct tracker **t)
{
    *t = handle->tracker;
    if (*t == NULL)
    {
        return fail(PST_NOT_INITIALIZED, "The tracker is not initialized");
    }
    if ((*t)->generation != sdk_generation)
    {
        return fail(PST_NOT_INITIALIZED, "The SDK was shut down after this tracker was opened");
    }
    return PST_SUCCESS;
}

/* Declares t, the tracker behind handle, or returns the error that says why there is none. */
#define TRACKER(handle) struct tracker *t; { pst_error e = get_tracker(handle, &t); if (e != PST_SUCCESS) return e; }

static bool given(const char *s)
{
    return s != NULL && *s != '\0';
}

pst_error pst_alloc_and_get_last_error_message(char **error_message)
{
    *error_message = strdup(last_error);
    return PST_SUCCESS;
}

void pst_free(void *void_pointer)
{
    free(void_pointer);
}

const char *pst_sdk_get_version(void)
{
    return "1.0.0 (stand-in)";
}

pst_error pst_tracker_set_default_reference(pst_tracker *handle);

pst_error pst_tracker_init4(pst_tracker *handle, const char *path, const char *config_file, const char *db_file,
                            const char *grabber_name)
{
    const char *files[] = { path, config_file, db_file };
    handle->tracker = NULL;
    for (int i = 0; i < 3; i++)
    {
        if (given(files[i]) && access(files[i], F_OK) != 0)
        {
            return fail(PST_NOT_FOUND, "Not found: %s", files[i]);
        }
    }
    struct tracker *t = calloc(1, sizeof *t);
    handle->tracker = t;
    t->generation = sdk_generation;
    snprintf(t->config_path, sizeof t->config_path, "%s", given(config_file) ? config_file : "alberix.cfg");
    snprintf(t->grabber, sizeof t->grabber, "%s", given(grabber_name) ? grabber_name : "default");
    clock_gettime(CLOCK_MONOTONIC, &t->opened);
    pthread_mutexattr_t recursive;
    pthread_mutexattr_init(&recursive);
    pthread_mutexattr_settype(&recursive, PTHREAD_MUTEX_RECURSIVE);
    pthread_mutex_init(&t->lock, &recursive);
    t->fps = 60;
    t->exposure = 0.004;
    pst_tracker_set_default_reference(handle);
    for (int i = 0; i < 3; i++)
    {
        t->region.min[i] = -FLT_MAX;
        t->region.max[i] = FLT_MAX;
    }
    return PST_SUCCESS;
}

pst_error pst_tracker_init(pst_tracker *handle)
{
    return pst_tracker_init4(handle, NULL, NULL, NULL, NULL);
}

pst_error pst_tracker_init1(pst_tracker *handle, const char *path)
{
    return pst_tracker_init4(handle, path, NULL, NULL, NULL);
}

pst_error pst_tracker_init2(pst_tracker *handle, const char *path, const char *config_file)
{
    return pst_tracker_init4(handle, path, config_file, NULL, NULL);
}

pst_error pst_tracker_init3(pst_tracker *handle, const char *path, const char *config_file, const char *db_file)
{
    return pst_tracker_init4(handle, path, config_file, db_file, NULL);
}

/* Ends the tracking thread, if there is one. */
static void stop(struct tracker *t)
{
    pthread_mutex_lock(&t->lock);
    bool running = t->running;
    t->running = false;
    pthread_mutex_unlock(&t->lock);
    if (running)
    {
        pthread_join(t->thread, NULL);
    }
}

void pst_tracker_destroy(pst_tracker *handle)
{
    struct tracker *t = handle->tracker;
    if (t == NULL)
    {
        return;
    }
    stop(t);
    pthread_mutex_destroy(&t->lock);
    free(t->listeners);
    for (size_t i = 0; i < t->number_of_targets; i++)
    {
        free(t->targets[i].markers);
    }
    free(t->targets);
    free(t);
    handle->tracker = NULL;
}

pst_error pst_tracker_alloc_and_get_version_info(const pst_tracker *handle, char **version)
{
    TRACKER(handle);
    char info[256];
    snprintf(info, sizeof info, "Alberix tracker stand-in, SDK %s, grabber %s", pst_sdk_get_version(), t->grabber);
    *version = strdup(info);
    return PST_SUCCESS;
}

pst_error pst_tracker_alloc_and_get_config_path(const pst_tracker *handle, char **config_path)
{
    TRACKER(handle);
    *config_path = strdup(t->config_path);
    return PST_SUCCESS;
}

static void camera_url(int camera, char *url, size_t size)
{
    snprintf(url, size, "sim://alberix/camera%d", camera);
}

void pst_camera_urls_init(pst_camera_urls *urls)
{
    urls->urls = NULL;
    urls->number_of_urls = 0;
}

void pst_camera_urls_destroy(const pst_camera_urls *urls)
{
    for (size_t i = 0; i < urls->number_of_urls; i++)
    {
        free(urls->urls[i]);
    }
    free(urls->urls);
}

static pst_error get_camera_urls(const pst_tracker *handle, bool uncalibrated_only, pst_camera_urls *urls)
{
    TRACKER(handle);
    urls->number_of_urls = uncalibrated_only && t->calibrated ? 0 : CAMERAS;
    urls->urls = calloc(CAMERAS, sizeof *urls->urls);
    for (size_t i = 0; i < urls->number_of_urls; i++)
    {
        urls->urls[i] = malloc(128);
        camera_url(i, urls->urls[i], 128);
    }
    return PST_SUCCESS;
}

pst_error pst_tracker_get_connected_camera_urls(const pst_tracker *handle, bool silent, pst_camera_urls *urls)
{
    return get_camera_urls(handle, false, urls);
}

pst_error pst_tracker_get_uncalibrated_camera_urls(const pst_tracker *handle, bool silent, pst_camera_urls *urls)
{
    return get_camera_urls(handle, true, urls);
}

pst_error pst_tracker_alloc_and_get_connected_camera_info(const pst_tracker *handle, bool silent,
                                                          pst_camera_info **camera_info_list, size_t *number_of_cameras)
{
    TRACKER(handle);
    *camera_info_list = calloc(CAMERAS, sizeof **camera_info_list);
    *number_of_cameras = CAMERAS;
    for (int i = 0; i < CAMERAS; i++)
    {
        camera_url(i, (*camera_info_list)[i].url, sizeof (*camera_info_list)[i].url);
        (*camera_info_list)[i].width = CAMERA_WIDTH;
        (*camera_info_list)[i].height = CAMERA_HEIGHT;
    }
    return PST_SUCCESS;
}

pst_error pst_tracker_load_calibration_from_local_path(const pst_tracker *handle, const char *path)
{
    TRACKER(handle);
    if (access(path, F_OK) != 0)
    {
        return fail(PST_NOT_FOUND, "Calibration not found: %s", path);
    }
    t->calibrated = true;
    return PST_SUCCESS;
}

pst_status_message pst_tracker_system_check(const pst_tracker *handle)
{
    struct tracker *t = handle->tracker;
    return t != NULL && t->calibrated ? PST_STATUS_OK : PST_STATUS_NOT_CALIBRATED;
}

pst_error pst_tracker_alloc_and_get_supported_framerates(const pst_tracker *handle, double **rates, size_t *number_of_framerates)
{
    TRACKER(handle);
    *number_of_framerates = sizeof framerates / sizeof *framerates;
    *rates = malloc(sizeof framerates);
    memcpy(*rates, framerates, sizeof framerates);
    return PST_SUCCESS;
}

pst_error pst_tracker_set_framerate(pst_tracker *handle, double fps)
{
    TRACKER(handle);
    for (size_t i = 0; i < sizeof framerates / sizeof *framerates; i++)
    {
        if (fabs(framerates[i] - fps) < 1e-9)
        {
            t->fps = fps;
            /* The exposure can't outlast a frame. */
            t->exposure = fmin(t->exposure, 1 / fps);
            return PST_SUCCESS;
        }
    }
    return fail(PST_NOT_SUPPORTED, "Frame rate %g is not supported", fps);
}

pst_error pst_tracker_get_framerate(const pst_tracker *handle, double *fps)
{
    TRACKER(handle);
    *fps = t->fps;
    return PST_SUCCESS;
}

pst_error pst_tracker_get_exposure_range(const pst_tracker *handle, double *min, double *max)
{
    TRACKER(handle);
    *min = MIN_EXPOSURE;
    *max = 1 / t->fps;
    return PST_SUCCESS;
}

pst_error pst_tracker_set_exposure(pst_tracker *handle, double exposure)
{
    TRACKER(handle);
    if (exposure < MIN_EXPOSURE || exposure > 1 / t->fps)
    {
        return fail(PST_OUT_OF_RANGE, "Exposure %g is outside %g..%g at %g fps", exposure, MIN_EXPOSURE, 1 / t->fps, t->fps);
    }
    t->exposure = exposure;
    return PST_SUCCESS;
}

pst_error pst_tracker_get_exposure(const pst_tracker *handle, double *exposure)
{
    TRACKER(handle);
    *exposure = t->exposure;
    return PST_SUCCESS;
}

pst_error pst_tracker_enable_filtering(pst_tracker *handle)
{
    TRACKER(handle);
    t->filtering = true;
    return PST_SUCCESS;
}

pst_error pst_tracker_disable_filtering(pst_tracker *handle)
{
    TRACKER(handle);
    t->filtering = false;
    return PST_SUCCESS;
}

pst_error pst_tracker_enable_tremor_filter(pst_tracker *handle)
{
    TRACKER(handle);
    t->tremor_filter = true;
    return PST_SUCCESS;
}

pst_error pst_tracker_disable_tremor_filter(pst_tracker *handle)
{
    TRACKER(handle);
    t->tremor_filter = false;
    return PST_SUCCESS;
}

pst_error pst_tracker_set_position_filter(pst_tracker *handle, double value)
{
    TRACKER(handle);
    if (value < 0 || value > 1)
    {
        return fail(PST_OUT_OF_RANGE, "Position filter value %g is outside 0..1", value);
    }
    t->position_filter = value;
    return PST_SUCCESS;
}

pst_error pst_tracker_set_orientation_filter(pst_tracker *handle, double value)
{
    TRACKER(handle);
    if (value < 0 || value > 1)
    {
        return fail(PST_OUT_OF_RANGE, "Orientation filter value %g is outside 0..1", value);
    }
    t->orientation_filter = value;
    return PST_SUCCESS;
}

static struct target *find_target(struct tracker *t, const char *name)
{
    for (size_t i = 0; i < t->number_of_targets; i++)
    {
        if (strcmp(t->targets[i].target.name, name) == 0)
        {
            return &t->targets[i];
        }
    }
    return NULL;
}

/* Declares target, the target named name, or returns NotFound. */
#define TARGET(name) struct target *target = find_target(t, name); if (target == NULL) return fail(PST_NOT_FOUND, "Target not found: %s", name);

/* The text after "key": in json, or NULL. */
static const char *json_value(const char *json, const char *key)
{
    char quoted[64];
    snprintf(quoted, sizeof quoted, "\"%s\"", key);
    const char *p = strstr(json, quoted);
    if (p == NULL)
    {
        return NULL;
    }
    p += strlen(quoted);
    p += strspn(p, " \t\r\n");
    if (*p != ':')
    {
        return NULL;
    }
    p++;
    return p + strspn(p, " \t\r\n");
}

/* Reads [[x, y, z], ...] at p into target's markers. */
static pst_error parse_markers(const char *p, struct target *target)
{
    if (*p != '[')
    {
        return fail(PST_JSON_ERROR, "The markers are no list");
    }
    for (p++; *(p += strspn(p, " \t\r\n,")) == '['; p++)
    {
        float marker[3];
        p++;
        for (int i = 0; i < 3; i++)
        {
            char *end;
            marker[i] = strtof(p, &end);
            if (end == p)
            {
                return fail(PST_JSON_ERROR, "A marker is no [x, y, z]");
            }
            p = end + strspn(end, " \t\r\n,");
        }
        if (*p != ']')
        {
            return fail(PST_JSON_ERROR, "A marker is no [x, y, z]");
        }
        target->markers = realloc(target->markers, (target->number_of_markers + 1) * sizeof *target->markers);
        memcpy(target->markers[target->number_of_markers++], marker, sizeof marker);
    }
    return *p == ']' ? PST_SUCCESS : fail(PST_JSON_ERROR, "The markers' list is not closed");
}

pst_error pst_tracker_import_json_model(const pst_tracker *handle, const char *json_model)
{
    TRACKER(handle);
    struct target target = { 0 };
    const char *name = json_value(json_model, "name");
    const char *end = name != NULL && *name == '"' ? strchr(name + 1, '"') : NULL;
    if (end == NULL || end == name + 1 || end - name > (long)sizeof target.target.name)
    {
        return fail(PST_JSON_ERROR, "The model has no name: %s", json_model);
    }
    memcpy(target.target.name, name + 1, end - name - 1);
    const char *id = json_value(json_model, "id");
    target.target.id = id != NULL ? atoi(id) : 0;
    const char *markers = json_value(json_model, "markers");
    pst_error status = markers != NULL ? parse_markers(markers, &target) : PST_SUCCESS;
    pthread_mutex_lock(&t->lock);
    if (status == PST_SUCCESS && find_target(t, target.target.name) != NULL)
    {
        status = fail(PST_ALREADY_EXISTS, "A model named %s exists already", target.target.name);
    }
    if (status == PST_SUCCESS)
    {
        t->targets = realloc(t->targets, (t->number_of_targets + 1) * sizeof *t->targets);
        t->targets[t->number_of_targets++] = target;
    }
    else
    {
        free(target.markers);
    }
    pthread_mutex_unlock(&t->lock);
    return status;
}

pst_error pst_tracker_export_json_model(const pst_tracker *handle, const char *model_name, char **model_string)
{
    TRACKER(handle);
    TARGET(model_name);
    size_t size;
    FILE *model = open_memstream(model_string, &size);
    fprintf(model, "{\"name\": \"%s\", \"id\": %d, \"markers\": [", target->target.name, target->target.id);
    for (size_t i = 0; i < target->number_of_markers; i++)
    {
        fprintf(model, "%s[%g, %g, %g]", i > 0 ? ", " : "",
                target->markers[i][0], target->markers[i][1], target->markers[i][2]);
    }
    fprintf(model, "]}");
    fclose(model);
    return PST_SUCCESS;
}

pst_error pst_tracker_remove_target_model(pst_tracker *handle, const char *model_name)
{
    TRACKER(handle);
    pthread_mutex_lock(&t->lock);
    struct target *target = find_target(t, model_name);
    if (target != NULL)
    {
        free(target->markers);
        memmove(target, target + 1, (t->targets + --t->number_of_targets - target) * sizeof *target);
    }
    pthread_mutex_unlock(&t->lock);
    return target != NULL ? PST_SUCCESS : fail(PST_NOT_FOUND, "Target not found: %s", model_name);
}

pst_error pst_tracker_alloc_and_get_target_list(const pst_tracker *handle, pst_target_status **statuses,
                                                size_t *number_of_statuses)
{
    TRACKER(handle);
    *statuses = calloc(t->number_of_targets, sizeof **statuses);
    *number_of_statuses = t->number_of_targets;
    for (size_t i = 0; i < t->number_of_targets; i++)
    {
        (*statuses)[i].target = t->targets[i].target;
        (*statuses)[i].status = t->targets[i].active;
    }
    return PST_SUCCESS;
}

pst_error pst_tracker_get_target_info(const pst_tracker *handle, const char *name, pst_target *info)
{
    TRACKER(handle);
    TARGET(name);
    *info = target->target;
    return PST_SUCCESS;
}

pst_error pst_tracker_set_target_status(pst_tracker *handle, const char *name, bool set_active)
{
    TRACKER(handle);
    TARGET(name);
    target->active = set_active;
    return PST_SUCCESS;
}

pst_error pst_tracker_get_target_status(const pst_tracker *handle, const char *name, bool *status)
{
    TRACKER(handle);
    TARGET(name);
    *status = target->active;
    return PST_SUCCESS;
}

pst_error pst_tracker_set_target_id(pst_tracker *handle, const char *name, int id)
{
    TRACKER(handle);
    TARGET(name);
    target->target.id = id;
    return PST_SUCCESS;
}

void pst_target_markers_init(pst_target_markers *markers)
{
    markers->markers = NULL;
    markers->number_of_markers = 0;
}

void pst_target_markers_destroy(const pst_target_markers *markers)
{
    free(markers->markers);
}

pst_error pst_tracker_get_target_markers(const pst_tracker *handle, const char *name, pst_target_markers *markers)
{
    TRACKER(handle);
    TARGET(name);
    markers->markers = malloc(target->number_of_markers * sizeof *target->markers);
    memcpy(markers->markers, target->markers, target->number_of_markers * sizeof *target->markers);
    markers->number_of_markers = target->number_of_markers;
    return PST_SUCCESS;
}

pst_error pst_tracker_set_reference(pst_tracker *handle, const float *reference, bool relative)
{
    TRACKER(handle);
    if (!relative)
    {
        memcpy(t->reference, reference, sizeof t->reference);
        return PST_SUCCESS;
    }
    /* The given matrix multiplied onto the current one, both 4x4 row by row. */
    float product[16] = { 0 };
    for (int row = 0; row < 4; row++)
    {
        for (int column = 0; column < 4; column++)
        {
            for (int k = 0; k < 4; k++)
            {
                product[row * 4 + column] += t->reference[row * 4 + k] * reference[k * 4 + column];
            }
        }
    }
    memcpy(t->reference, product, sizeof product);
    return PST_SUCCESS;
}

pst_error pst_tracker_set_default_reference(pst_tracker *handle)
{
    TRACKER(handle);
    for (int i = 0; i < 16; i++)
    {
        t->reference[i] = i % 5 == 0 ? 1 : 0;
    }
    return PST_SUCCESS;
}

pst_error pst_tracker_get_reference(const pst_tracker *handle, float *reference)
{
    TRACKER(handle);
    memcpy(reference, t->reference, sizeof t->reference);
    return PST_SUCCESS;
}

pst_error pst_tracker_set_marker_detection_region(pst_tracker *handle, pst_tracking_region detection_region)
{
    TRACKER(handle);
    for (int i = 0; i < 3; i++)
    {
        if (detection_region.min[i] > detection_region.max[i])
        {
            return fail(PST_INVALID_DATA, "The region's minimum %g exceeds its maximum %g on axis %d",
                        detection_region.min[i], detection_region.max[i], i);
        }
    }
    t->region = detection_region;
    return PST_SUCCESS;
}

pst_error pst_tracker_get_marker_detection_region(const pst_tracker *handle, pst_tracking_region *detection_region)
{
    TRACKER(handle);
    *detection_region = t->region;
    return PST_SUCCESS;
}

pst_error pst_tracker_supports_detection_region_pruning(const pst_tracker *handle, bool *is_supported)
{
    TRACKER(handle);
    *is_supported = true;
    return PST_SUCCESS;
}

void pst_trackerdata_init(pst_trackerdata *data)
{
    memset(data, 0, sizeof *data);
}

void pst_trackerdata_destroy(const pst_trackerdata *data)
{
    free(data->targetlist);
}

/* One measurement: the simulated targets stand at the tracker's origin, so each active one's pose is the reference. */
static void measure(struct tracker *t, pst_trackerdata *data)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    pthread_mutex_lock(&t->lock);
    data->timestamp = (now.tv_sec - t->opened.tv_sec) + (now.tv_nsec - t->opened.tv_nsec) / 1e9;
    data->seqnumber = t->seqnumber++;
    data->targetlist = calloc(t->number_of_targets, sizeof *data->targetlist);
    data->number_of_targets = 0;
    for (size_t i = 0; i < t->number_of_targets; i++)
    {
        if (t->targets[i].active)
        {
            data->targetlist[data->number_of_targets].target = t->targets[i].target;
            memcpy(data->targetlist[data->number_of_targets++].pose, t->reference, sizeof t->reference);
        }
    }
    pthread_mutex_unlock(&t->lock);
}

pst_error pst_tracker_get_single_measurement(const pst_tracker *handle, pst_trackerdata *data)
{
    TRACKER(handle);
    measure(t, data);
    return PST_SUCCESS;
}

pst_error pst_tracker_add_tracker_callbacks(pst_tracker *handle, void (*on_data)(const pst_trackerdata *, pst_error),
                                            void (*on_mode)(pst_tracker_mode, pst_error))
{
    TRACKER(handle);
    pthread_mutex_lock(&t->lock);
    t->listeners = realloc(t->listeners, (t->number_of_listeners + 1) * sizeof *t->listeners);
    t->listeners[t->number_of_listeners++] = (struct listener){ on_data, on_mode };
    pthread_mutex_unlock(&t->lock);
    return PST_SUCCESS;
}

pst_error pst_tracker_remove_tracker_callbacks(pst_tracker *handle, void (*on_data)(const pst_trackerdata *, pst_error),
                                               void (*on_mode)(pst_tracker_mode, pst_error))
{
    TRACKER(handle);
    pthread_mutex_lock(&t->lock);
    size_t i = 0;
    while (i < t->number_of_listeners && (t->listeners[i].on_data != on_data || t->listeners[i].on_mode != on_mode))
    {
        i++;
    }
    bool found = i < t->number_of_listeners;
    if (found)
    {
        memmove(&t->listeners[i], &t->listeners[i + 1], (--t->number_of_listeners - i) * sizeof *t->listeners);
    }
    pthread_mutex_unlock(&t->lock);
    return found ? PST_SUCCESS : fail(PST_NOT_FOUND, "The listener is not registered");
}

static void report_mode(struct tracker *t, pst_tracker_mode mode)
{
    pthread_mutex_lock(&t->lock);
    for (size_t i = 0; i < t->number_of_listeners; i++)
    {
        t->listeners[i].on_mode(mode, PST_SUCCESS);
    }
    pthread_mutex_unlock(&t->lock);
}

/* The tracking thread: a measurement for every listener at the frame rate, until paused, destroyed or shut down. */
static void *track(void *argument)
{
    struct tracker *t = argument;
    for (;;)
    {
        pthread_mutex_lock(&t->lock);
        bool running = t->running && t->generation == sdk_generation;
        if (running)
        {
            pst_trackerdata data;
            measure(t, &data);
            for (size_t i = 0; i < t->number_of_listeners; i++)
            {
                t->listeners[i].on_data(&data, PST_SUCCESS);
            }
            pst_trackerdata_destroy(&data);
        }
        struct timespec frame = { 0, (long)(1e9 / t->fps) };
        pthread_mutex_unlock(&t->lock);
        if (!running)
        {
            return NULL;
        }
        nanosleep(&frame, NULL);
    }
}

pst_error pst_tracker_start(pst_tracker *handle)
{
    TRACKER(handle);
    if (t->running)
    {
        return PST_SUCCESS;
    }
    report_mode(t, PST_MODE_TRACKING);
    t->running = true;
    pthread_create(&t->thread, NULL, track, t);
    return PST_SUCCESS;
}

pst_error pst_tracker_pause(pst_tracker *handle)
{
    TRACKER(handle);
    stop(t);
    report_mode(t, PST_MODE_PAUSED);
    return PST_SUCCESS;
}

pst_error pst_tracker_enable_image_transfer(pst_tracker *handle)
{
    TRACKER(handle);
    t->image_transfer = true;
    return PST_SUCCESS;
}

pst_error pst_tracker_disable_image_transfer(pst_tracker *handle)
{
    TRACKER(handle);
    t->image_transfer = false;
    return PST_SUCCESS;
}

void pst_image_init(pst_image *image)
{
    memset(image, 0, sizeof *image);
}

void pst_image_destroy(const pst_image *image)
{
    for (size_t i = 0; i < image->number_of_images; i++)
    {
        free(image->images[i]);
    }
    free(image->images);
}

/* Each camera sees a diagonal gradient that moves on with every measurement. */
pst_error pst_tracker_get_pst_image(const pst_tracker *handle, pst_image *image)
{
    TRACKER(handle);
    if (!t->image_transfer)
    {
        return fail(PST_NOT_INITIALIZED, "Image transfer is not enabled");
    }
    image->width = CAMERA_WIDTH;
    image->height = CAMERA_HEIGHT;
    image->number_of_images = CAMERAS;
    image->images = calloc(CAMERAS, sizeof *image->images);
    for (int camera = 0; camera < CAMERAS; camera++)
    {
        image->images[camera] = malloc(CAMERA_WIDTH * CAMERA_HEIGHT);
        for (int y = 0; y < CAMERA_HEIGHT; y++)
        {
            for (int x = 0; x < CAMERA_WIDTH; x++)
            {
                image->images[camera][y * CAMERA_WIDTH + x] = (x + y + 64 * camera + t->seqnumber) & 0xff;
            }
        }
    }
    return PST_SUCCESS;
}

pst_error pst_sdk_enable_shared_memory(void)
{
    shared_memory = true;
    return PST_SUCCESS;
}

void pst_sdk_disable_shared_memory(void)
{
    shared_memory = false;
}

pst_error pst_sdk_enable_rest_server(const char *server_address, const char *server_port, int event_stream_retry_timeout)
{
    char *end = NULL;
    long port = server_port != NULL ? strtol(server_port, &end, 10) : 0;
    if (!given(server_address))
    {
        return fail(PST_HTTP_ERROR, "No server address is given");
    }
    if (end == server_port || *end != '\0' || port < 1 || port > 65535)
    {
        return fail(PST_HTTP_ERROR, "The server port %s is no number in 1..65535", server_port != NULL ? server_port : "(none)");
    }
    rest_server.enabled = true;
    snprintf(rest_server.address, sizeof rest_server.address, "%s", server_address);
    snprintf(rest_server.port, sizeof rest_server.port, "%s", server_port);
    rest_server.event_stream_retry_timeout = event_stream_retry_timeout;
    return PST_SUCCESS;
}

void pst_sdk_disable_rest_server(void)
{
    rest_server.enabled = false;
}

void pst_sdk_enable_logging(void)
{
    logging = true;
}

/* Every tracker opened before is no longer initialized; the next one opened starts the SDK anew. */
void pst_sdk_shutdown(void)
{
    sdk_generation++;
    shared_memory = false;
    logging = false;
    rest_server.enabled = false;
}
