/*
 * Stand-in for the radio's native communication adapter (communicationadapter.dll)
 * and the radios behind it. It is not the real adapter: it exports only the entry
 * points that CommunicationController calls, and keeps each radio's codeplug in memory.
 *
 * The connected radios come from the environment variable COMMADAPTER_DEVICES,
 * "PORT|SERIALNO|MODEL" entries separated by ';', e.g. "COM3|1234ABC567|M01;COM4|7654CBA321|M02".
 * Error codes are those of custom_exception's HRESULT.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define NO_ERROR 0u
#define CONNECTFAILURE 0x0253u
#define DEVICENOTPRESENT 0x0258u
#define OPCODE_NOT_SUPPORTED 0x0294u
#define OFFSET_OUT_OF_RANGE 0x029cu
#define RCI_NOT_INITIALIZED 0x02e1u

#define MAX_DEVICES 16
#define CODEPLUG_SIZE 4096
#define PROGRESS_STEP 64

typedef uint32_t (*log_error_fn)(uint32_t, uint16_t *, uint16_t *, uint16_t *);
typedef void (*add_device_fn)(uint16_t *);
typedef void (*progress_fn)(uint32_t);

struct device {
    char port[32], serial[32], model[32];
    int st_open, rc_open;
    progress_fn progress;
    uint8_t *codeplug;
};

static struct { int open; int count; struct device devices[MAX_DEVICES]; } server;

static void copy_field(char *dst, const char *src, size_t n)
{
    size_t len = n < 31 ? n : 31;
    memcpy(dst, src, len);
    dst[len] = 0;
}

/* Reads COMMADAPTER_DEVICES into the device table. */
static int load_devices(struct device *out)
{
    const char *p = getenv("COMMADAPTER_DEVICES");
    int count = 0;
    while (p && *p && count < MAX_DEVICES) {
        const char *end = strchr(p, ';');
        size_t len = end ? (size_t)(end - p) : strlen(p);
        const char *bar1 = memchr(p, '|', len);
        const char *bar2 = bar1 ? memchr(bar1 + 1, '|', len - (size_t)(bar1 + 1 - p)) : NULL;
        if (bar2) {
            memset(&out[count], 0, sizeof out[count]);
            copy_field(out[count].port, p, (size_t)(bar1 - p));
            copy_field(out[count].serial, bar1 + 1, (size_t)(bar2 - bar1 - 1));
            copy_field(out[count].model, bar2 + 1, len - (size_t)(bar2 + 1 - p));
            count++;
        }
        p = end ? end + 1 : NULL;
    }
    return count;
}

/* A BSTR as .NET frees it: one malloc'd block, byte length in the 4 bytes before the UTF-16 text. */
static uint16_t *alloc_bstr(const char *text)
{
    uint32_t len = (uint32_t)strlen(text);
    uint8_t *block = malloc(8 + 2 * (size_t)len + 2);
    uint16_t *chars = (uint16_t *)(block + 8);
    uint32_t i;
    memcpy(block + 4, &(uint32_t){2 * len}, 4);
    for (i = 0; i <= len; i++)
        chars[i] = (uint8_t)text[i];
    return chars;
}

static void free_bstr(uint16_t *bstr)
{
    free((uint8_t *)bstr - 8);
}

static struct device *device_by_handle(uint32_t handle)
{
    if (!server.open || handle == 0 || handle > (uint32_t)server.count)
        return NULL;
    return &server.devices[handle - 1];
}

static struct device *device_by_port(const char *port)
{
    int i;
    for (i = 0; port && i < server.count; i++)
        if (strcmp(server.devices[i].port, port) == 0)
            return &server.devices[i];
    return NULL;
}

uint32_t OpenSerialTransportServer(void)
{
    int i;
    if (server.open)
        return NO_ERROR;
    server.count = load_devices(server.devices);
    for (i = 0; i < server.count; i++)
        server.devices[i].codeplug = calloc(CODEPLUG_SIZE, 1);
    server.open = 1;
    return NO_ERROR;
}

uint32_t CloseSerialTransportServer(void)
{
    int i;
    for (i = 0; i < server.count; i++)
        free(server.devices[i].codeplug);
    memset(&server, 0, sizeof server);
    return NO_ERROR;
}

uint32_t GetSerialTransport(void **transport)
{
    *transport = server.open ? (void *)&server : NULL;
    return server.open ? NO_ERROR : RCI_NOT_INITIALIZED;
}

uint32_t OpenST(const char *name, uint32_t type, uint32_t *handle)
{
    struct device *d = device_by_port(name);
    (void)type;
    *handle = 0;
    if (d == NULL)
        return DEVICENOTPRESENT;
    d->st_open = 1;
    *handle = (uint32_t)(d - server.devices) + 1;
    return NO_ERROR;
}

int32_t IsSTOpen(const char *name, uint32_t type, uint32_t *handle)
{
    struct device *d = device_by_port(name);
    (void)type;
    *handle = (d && d->st_open) ? (uint32_t)(d - server.devices) + 1 : 0;
    return *handle != 0;
}

uint32_t CloseST(uint32_t handle)
{
    struct device *d = device_by_handle(handle);
    if (d == NULL || !d->st_open)
        return DEVICENOTPRESENT;
    d->st_open = 0;
    return NO_ERROR;
}

uint32_t ListConnectedDevices(add_device_fn add)
{
    struct device found[MAX_DEVICES];
    char info[64];
    int i, count = load_devices(found);
    for (i = 0; i < count; i++) {
        uint16_t *bstr;
        strcpy(info, found[i].port);
        strcat(info, "|");
        strcat(info, found[i].serial);
        bstr = alloc_bstr(info);
        add(bstr);
        free_bstr(bstr);
    }
    return NO_ERROR;
}

uint32_t OpenRC(void *transport, uint32_t serial_handle, log_error_fn log_error, uint32_t target,
                uint32_t *handle, progress_fn progress)
{
    struct device *d = device_by_handle(serial_handle);
    (void)target;
    *handle = 0;
    if (transport != (void *)&server || d == NULL || !d->st_open) {
        uint16_t *source = alloc_bstr("communicationadapter");
        uint16_t *message = alloc_bstr("OpenRC: serial handle is not open");
        uint16_t *trace = alloc_bstr("");
        log_error(CONNECTFAILURE, source, message, trace);
        free_bstr(source);
        free_bstr(message);
        free_bstr(trace);
        return CONNECTFAILURE;
    }
    d->rc_open = 1;
    d->progress = progress;
    *handle = serial_handle;
    return NO_ERROR;
}

uint32_t CloseRC(uint32_t handle, uint32_t serial_handle)
{
    struct device *d = device_by_handle(handle);
    (void)serial_handle;
    if (d == NULL || !d->rc_open)
        return RCI_NOT_INITIALIZED;
    d->rc_open = 0;
    d->progress = NULL;
    return NO_ERROR;
}

uint32_t IoControlBSTR(uint32_t handle, const uint16_t *command, uint16_t **result)
{
    struct device *d = device_by_handle(handle);
    char name[64];
    int i;
    *result = NULL;
    if (d == NULL || !d->rc_open)
        return RCI_NOT_INITIALIZED;
    for (i = 0; command && command[i] && i < 63; i++)
        name[i] = (char)command[i];
    name[i] = 0;
    if (strcmp(name, "QUERYRADIOSERIALNUMBER") == 0)
        *result = alloc_bstr(d->serial);
    else if (strcmp(name, "QUERYRADIOMODELNUMBER") == 0)
        *result = alloc_bstr(d->model);
    else
        return OPCODE_NOT_SUPPORTED;
    return NO_ERROR;
}

/* Copies between the codeplug and buf, reporting progress in percent as it goes. */
static void transfer(struct device *d, uint8_t *dst, const uint8_t *src, uint32_t size)
{
    uint32_t done = 0;
    while (done < size) {
        uint32_t step = size - done < PROGRESS_STEP ? size - done : PROGRESS_STEP;
        memcpy(dst + done, src + done, step);
        done += step;
        if (d->progress)
            d->progress(done * 100u / size);
    }
}

uint32_t ReadSection(uint32_t handle, uint32_t offset, uint16_t length, uint8_t **buffer, uint32_t *size)
{
    struct device *d = device_by_handle(handle);
    *buffer = NULL;
    *size = 0;
    if (d == NULL || !d->rc_open)
        return RCI_NOT_INITIALIZED;
    if ((uint64_t)offset + length > CODEPLUG_SIZE)
        return OFFSET_OUT_OF_RANGE;
    *buffer = malloc(length ? length : 1);
    transfer(d, *buffer, d->codeplug + offset, length);
    *size = length;
    return NO_ERROR;
}

uint32_t WriteSection(uint32_t handle, uint32_t offset, const uint8_t *buffer, uint32_t size)
{
    struct device *d = device_by_handle(handle);
    if (d == NULL || !d->rc_open)
        return RCI_NOT_INITIALIZED;
    if ((uint64_t)offset + size > CODEPLUG_SIZE)
        return OFFSET_OUT_OF_RANGE;
    transfer(d, d->codeplug + offset, buffer, size);
    return NO_ERROR;
}

uint32_t ReleaseMem(void *pointer)
{
    free(pointer);
    return NO_ERROR;
}
