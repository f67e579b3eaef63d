/*
 * Stand-in for the Alberix tracker SDK's native library, alberix_c.dll.
 * The real SDK and its tracker hardware can't be had here. This file simulates one tracker with
 * two cameras and keeps real state, so that SolleLio.Alberix can be built, tested and tried: what
 * comes back is computed from what was passed in. It is no part of the binding and is not shipped.
 * Built by alberix_c.targets with the machine's cc into a project's output folder.
 */
#define _GNU_SOURCE
#include <stdarg.h>
#include <stdbool.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

/* The order of ErrorStatus in SolleLio.Alberix. */
typedef enum
{
    PST_SUCCESS, PST_FAILURE, PST_NOT_INITIALIZED, PST_NOT_SUPPORTED, PST_OUT_OF_RANGE, PST_NOT_FOUND,
    PST_HTTP_ERROR, PST_OUT_OF_MEMORY, PST_NULL_REFERENCE, PST_IMAGE_RETRIEVAL_FAILURE, PST_INVALID_DATA,
    PST_ALREADY_EXISTS, PST_JSON_ERROR
} pst_error;

typedef struct
{
    void *tracker;
} pst_tracker;

struct tracker
{
    unsigned generation;
    char config_path[4096];
    char grabber[128];
};

/* Raised by pst_sdk_shutdown: a tracker opened before it is no longer initialized. */
static unsigned sdk_generation = 1;

static _Thread_local char last_error[512];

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
    t->generation = sdk_generation;
    snprintf(t->config_path, sizeof t->config_path, "%s", given(config_file) ? config_file : "alberix.cfg");
    snprintf(t->grabber, sizeof t->grabber, "%s", given(grabber_name) ? grabber_name : "default");
    handle->tracker = t;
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

void pst_tracker_destroy(pst_tracker *handle)
{
    struct tracker *t = handle->tracker;
    if (t == NULL)
    {
        return;
    }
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
