/*
 * Stand-in for Bifrost.dll, the native streaming client: not the real library, and it streams
 * nothing. It exports, with the C calling convention, only the nvb* functions the library calls,
 * with its structs laid out as the C# structs in src/InteropServices/ marshal them. It serves the
 * game catalog from <cachePath>/catalog.txt, a record a line with tab-separated fields:
 *   title <gameId> <buildId> <version> <internalTitle> <publishedDate> <releaseDate>
 *         <singleplayer 0|1> <multiplayer 0|1> <featured 0|1> <maxSingleSessionPlayTime>
 *   meta <key> <value>
 *   asset <subType> <url> [<thumbnail url> ...]
 *   controller <NVbInputDeviceType number> <count>
 *   motd <text>
 * Lines after a title line belong to that title. Playing a title only reports the load steps and
 * the connected event; the network check times a TCP connect to the initialised server and port.
 */
#include <errno.h>
#include <fcntl.h>
#include <netdb.h>
#include <poll.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <time.h>
#include <unistd.h>

enum
{
    NVB_R_SUCCESS = 0, NVB_R_INVALID_SERVER_NAME = 1, NVB_R_UNINITIALIZED = 3,
    NVB_R_SESSION_ALREADY_BEING_PLAYED = 4, NVB_R_NO_ACTIVE_SESSION_FOUND = 6, NVB_R_CAPABLE = 8,
    NVB_R_SERVICE_NOT_REACHABLE = 9, NVB_R_INSUFFICIENT_NETWORK_CAPABILITY = 10,
    NVB_R_INVALID_OBJECT = 12, NVB_R_INVALID_PARAM = 13, NVB_R_INVALID_GAME_IDENTIFIER = 18,
    NVB_R_UNINITIALIZED_AUTHINFO = 22, NVB_R_INVALID_AUTHINFO = 23, NVB_R_TITLE_NOT_AGE_APPROPRIATE = 25
};
enum { NVB_CB_LOG = 1, NVB_CB_EVENT = 2, NVB_CB_LOADSTATUSCHANGED = 4 };
enum { NVB_LL_DEBUG, NVB_LL_INFO, NVB_LL_WARNING, NVB_LL_ERROR };
enum { NVB_EVT_GAME_CONNECTED = 1, NVB_EVT_GAME_EXITED_BY_USER = 2, NVB_EVT_GAME_START_FAILED = 7, NVB_EVT_MOTD_CHANGED = 10 };
enum { NVB_AUTH_OAUTH2 = 1 };
enum { NVB_LSC_PLAYING = 4 };

#define LATENCY_LIMIT_MS 80
#define CONNECT_TIMEOUT_MS 2000

typedef struct { char *name; char *url; unsigned width; unsigned height; char *mouseOverText; } NVbImageAsset;
typedef struct { char *name; char *url; unsigned width; unsigned height; } NVbVideoAsset;
typedef struct
{
    char *languageCode; char *contentType; char *subType; char *textDescription;
    NVbImageAsset imageAsset; NVbVideoAsset videoAsset;
    unsigned numThumbnails; NVbImageAsset *thumbnails;
} NVbGameMetaAsset;
typedef struct { char *languageCode; char *metaDataKey; char *value; unsigned numRelatedAssets; NVbGameMetaAsset *relatedAssets; } NVbGameMetaData;
typedef struct { int type; int count; } NVbInputDevice;
typedef struct
{
    char version[16];
    char *gameId; char *buildId; char *publishedDate; char *internalTitle; char *releaseDate;
    unsigned short supportsSingleplayer; unsigned short supportsMultiplayer;
    unsigned numTitleAssets; NVbGameMetaAsset *gameTitleAssets;
    unsigned numMetaData; NVbGameMetaData *gameMetaData;
    unsigned numControllers; NVbInputDevice *gameControllers;
    unsigned featured; unsigned maxSingleSessionPlayTime;
} NVbGameTitle;

typedef struct
{
    void *userData; void *decodeVideoUnitProc; void *enableVideoJitterBufferProc;
    int expectedDecodeUnitType; unsigned streamRecoveryType; int maxH264Profile; unsigned maxH264Level;
} NvscVideoDecoder;
typedef struct { void *userData; void *renderAudioFrameProc; } NvscAudioRenderer;
typedef struct
{
    const char *serverName; unsigned short port; const char *clientIdentifier; int profile;
    NvscVideoDecoder videoDecoder; NvscAudioRenderer audioRenderer;
} NVbClientInitParams;

typedef struct
{
    int flags; void *userData;
    void *eventUserData; void (*OnEvent)(void *, int, void *);
    void *loadStatusChangedUserData; void (*OnLoadStatus)(void *, void *);
    void *logUserData; void (*OnLog)(void *, int, const char *);
} NVbCallbacks;

typedef struct { const char *token; int type; } NVbAuthInfo;
typedef struct { unsigned short width; unsigned short height; unsigned short frameRate; unsigned bitRate; int format; } NVbVideoSettings;
typedef struct { const char *gameId; NVbVideoSettings videoSettings; int preferredController; int transportProtocol; unsigned short userAge; } NVbPlayParams;
typedef union
{
    struct { unsigned short videoWidth; unsigned short videoHeight; } gameConnected;
    unsigned short quality;
    NVbVideoSettings videoSettings;
    int errorCode;
    const char *msg;
    const char *url;
} NVbEventData;
typedef struct { unsigned queuePosition; float percentLoaded; float timeRemaining; int statusMessage; } NVbLoadStatusChangedData;
typedef struct
{
    unsigned bandwidth; unsigned jitter; unsigned long long latency; double packetLoss;
    unsigned averageFrameJitter; unsigned percentile99thFrameJitter; double frameLoss;
    unsigned bandwidthLimit; unsigned jitterLimit; unsigned long long latencyLimit; double packetLossLimit;
    unsigned averageFrameJitterLimit; unsigned percentile99thFrameJitterLimit; double frameLossLimit;
    char networkTestGuid[37];
} NVbNetworkCapabilityResults;

_Static_assert(sizeof(NVbGameTitle) == 112, "NVbGameTitle layout");
_Static_assert(sizeof(NVbGameMetaAsset) == 104, "NVbGameMetaAsset layout");
_Static_assert(sizeof(NVbGameMetaData) == 40, "NVbGameMetaData layout");
_Static_assert(sizeof(NVbEventData) == 16, "NVbEventData layout");
_Static_assert(sizeof(NVbPlayParams) == 40, "NVbPlayParams layout");
_Static_assert(sizeof(NVbNetworkCapabilityResults) == 120, "NVbNetworkCapabilityResults layout");

typedef struct
{
    int initialized;
    char *server;
    unsigned short port;
    NvscVideoDecoder decoder;
    NvscAudioRenderer renderer;
    NVbCallbacks callbacks;
    char *token;
    NVbGameTitle *titles;
    unsigned numTitles;
    char **strings;
    unsigned numStrings;
    int playing;
} Client;

static void log_line(Client *c, int level, const char *format, ...)
{
    char buffer[512];
    va_list args;
    if (!(c->callbacks.flags & NVB_CB_LOG) || !c->callbacks.OnLog)
        return;
    va_start(args, format);
    vsnprintf(buffer, sizeof buffer, format, args);
    va_end(args);
    c->callbacks.OnLog(c->callbacks.logUserData, level, buffer);
}

static void raise_event(Client *c, int event, NVbEventData *data)
{
    if ((c->callbacks.flags & NVB_CB_EVENT) && c->callbacks.OnEvent)
        c->callbacks.OnEvent(c->callbacks.eventUserData, event, data);
}

/* Copies text into the game list's strings, which nvbFreeGameList frees. */
static char *keep(Client *c, const char *text)
{
    c->strings = realloc(c->strings, (c->numStrings + 1) * sizeof *c->strings);
    return c->strings[c->numStrings++] = strdup(text);
}

static void free_game_list(Client *c)
{
    unsigned i, j;
    for (i = 0; i < c->numTitles; i++)
    {
        for (j = 0; j < c->titles[i].numTitleAssets; j++)
            free(c->titles[i].gameTitleAssets[j].thumbnails);
        free(c->titles[i].gameTitleAssets);
        free(c->titles[i].gameMetaData);
        free(c->titles[i].gameControllers);
    }
    for (i = 0; i < c->numStrings; i++)
        free(c->strings[i]);
    free(c->titles);
    free(c->strings);
    c->titles = NULL;
    c->strings = NULL;
    c->numTitles = c->numStrings = 0;
}

static void *grow(void *array, unsigned *count, size_t size)
{
    array = realloc(array, (*count + 1) * size);
    memset((char *)array + *count * size, 0, size);
    (*count)++;
    return array;
}

/* Reads one catalog line into the list; returns the motd text of a motd line, else NULL. */
static char *parse_line(Client *c, char *line, const char *language)
{
    char *fields[64] = { "" };
    unsigned n = 0, i;
    NVbGameTitle *t = c->numTitles ? &c->titles[c->numTitles - 1] : NULL;

    line[strcspn(line, "\r\n")] = '\0';
    while (n < 64 && line)
        fields[n++] = strsep(&line, "\t");

    if (!strcmp(fields[0], "motd") && n > 1)
        return keep(c, fields[1]);
    if (!strcmp(fields[0], "title") && n > 10)
    {
        c->titles = grow(c->titles, &c->numTitles, sizeof *c->titles);
        t = &c->titles[c->numTitles - 1];
        t->gameId = keep(c, fields[1]);
        t->buildId = keep(c, fields[2]);
        strncpy(t->version, fields[3], sizeof t->version - 1);
        t->internalTitle = keep(c, fields[4]);
        t->publishedDate = keep(c, fields[5]);
        t->releaseDate = keep(c, fields[6]);
        t->supportsSingleplayer = (unsigned short)atoi(fields[7]);
        t->supportsMultiplayer = (unsigned short)atoi(fields[8]);
        t->featured = (unsigned)atoi(fields[9]);
        t->maxSingleSessionPlayTime = (unsigned)atoi(fields[10]);
    }
    else if (!t)
        return NULL;
    else if (!strcmp(fields[0], "meta") && n > 2)
    {
        NVbGameMetaData *m;
        t->gameMetaData = grow(t->gameMetaData, &t->numMetaData, sizeof *m);
        m = &t->gameMetaData[t->numMetaData - 1];
        m->languageCode = keep(c, language);
        m->metaDataKey = keep(c, fields[1]);
        m->value = keep(c, fields[2]);
    }
    else if (!strcmp(fields[0], "asset") && n > 2)
    {
        NVbGameMetaAsset *a;
        t->gameTitleAssets = grow(t->gameTitleAssets, &t->numTitleAssets, sizeof *a);
        a = &t->gameTitleAssets[t->numTitleAssets - 1];
        a->languageCode = keep(c, language);
        a->contentType = keep(c, "image");
        a->subType = keep(c, fields[1]);
        a->imageAsset.name = a->subType;
        a->imageAsset.url = keep(c, fields[2]);
        a->numThumbnails = n - 3;
        a->thumbnails = calloc(n - 3 + 1, sizeof *a->thumbnails);
        for (i = 3; i < n; i++)
        {
            a->thumbnails[i - 3].name = a->subType;
            a->thumbnails[i - 3].url = keep(c, fields[i]);
        }
    }
    else if (!strcmp(fields[0], "controller") && n > 2)
    {
        t->gameControllers = grow(t->gameControllers, &t->numControllers, sizeof *t->gameControllers);
        t->gameControllers[t->numControllers - 1].type = atoi(fields[1]);
        t->gameControllers[t->numControllers - 1].count = atoi(fields[2]);
    }
    return NULL;
}

void *nvbCreateClient(void)
{
    return calloc(1, sizeof(Client));
}

int nvbDestroyClient(void *client)
{
    Client *c = client;
    if (!c)
        return NVB_R_INVALID_OBJECT;
    free_game_list(c);
    free(c->server);
    free(c->token);
    free(c);
    return NVB_R_SUCCESS;
}

int nvbInitializeClient(void *client, NVbClientInitParams initParams)
{
    Client *c = client;
    if (!c)
        return NVB_R_INVALID_OBJECT;
    if (!initParams.serverName || !*initParams.serverName)
        return NVB_R_INVALID_SERVER_NAME;
    free(c->server);
    c->server = strdup(initParams.serverName);
    c->port = initParams.port;
    c->decoder = initParams.videoDecoder;
    c->renderer = initParams.audioRenderer;
    c->initialized = 1;
    return NVB_R_SUCCESS;
}

int nvbRegisterCallbacks(void *client, NVbCallbacks callbacks)
{
    Client *c = client;
    if (!c || !c->initialized)
        return NVB_R_UNINITIALIZED;
    c->callbacks = callbacks;
    log_line(c, NVB_LL_INFO, "Client for %s:%u ready", c->server, c->port);
    return NVB_R_SUCCESS;
}

int nvbSetAuthInfo(void *client, NVbAuthInfo authInfo)
{
    Client *c = client;
    if (!c || !c->initialized)
        return NVB_R_UNINITIALIZED;
    if (authInfo.type < NVB_AUTH_OAUTH2 || !authInfo.token || !*authInfo.token)
        return NVB_R_INVALID_AUTHINFO;
    free(c->token);
    c->token = strdup(authInfo.token);
    return NVB_R_SUCCESS;
}

int nvbGetGameList(void *client, const char *language, const char *cachePath, int *numGameTitles, NVbGameTitle **gameTitles)
{
    Client *c = client;
    char path[4096], *line = NULL, *motd = NULL, *text;
    size_t size = 0;
    FILE *file;
    NVbEventData data;

    if (!c || !c->initialized)
        return NVB_R_UNINITIALIZED;
    if (!c->token)
        return NVB_R_UNINITIALIZED_AUTHINFO;
    snprintf(path, sizeof path, "%s/catalog.txt", cachePath ? cachePath : ".");
    if (!(file = fopen(path, "r")))
    {
        log_line(c, NVB_LL_ERROR, "No catalog at %s", path);
        return NVB_R_SERVICE_NOT_REACHABLE;
    }

    free_game_list(c);
    while (getline(&line, &size, file) > 0)
        if ((text = parse_line(c, line, language ? language : "")))
            motd = text;
    free(line);
    fclose(file);

    *numGameTitles = (int)c->numTitles;
    *gameTitles = c->titles;
    log_line(c, NVB_LL_INFO, "Loaded %u titles for language %s", c->numTitles, language ? language : "");
    if (motd)
    {
        memset(&data, 0, sizeof data);
        data.msg = motd;
        raise_event(c, NVB_EVT_MOTD_CHANGED, &data);
    }
    return NVB_R_SUCCESS;
}

int nvbFreeGameList(void *client)
{
    Client *c = client;
    if (!c || !c->initialized)
        return NVB_R_UNINITIALIZED;
    free_game_list(c);
    return NVB_R_SUCCESS;
}

int nvbSetAvailableInputDevices(void *client, unsigned numDevices, const NVbInputDevice *devices)
{
    Client *c = client;
    if (!c || !c->initialized)
        return NVB_R_UNINITIALIZED;
    if (numDevices && !devices)
        return NVB_R_INVALID_PARAM;
    log_line(c, NVB_LL_INFO, "%u input device types available", numDevices);
    return NVB_R_SUCCESS;
}

static NVbGameTitle *find_title(Client *c, const char *gameId)
{
    unsigned i;
    for (i = 0; gameId && i < c->numTitles; i++)
        if (!strcmp(c->titles[i].gameId, gameId))
            return &c->titles[i];
    return NULL;
}

static int minimum_age(const NVbGameTitle *t)
{
    unsigned i;
    for (i = 0; i < t->numMetaData; i++)
        if (!strcmp(t->gameMetaData[i].metaDataKey, "MinimumAge"))
            return atoi(t->gameMetaData[i].value);
    return 0;
}

int nvbPlay(void *client, NVbPlayParams playParams)
{
    Client *c = client;
    NVbGameTitle *t = NULL;
    NVbEventData data;
    NVbLoadStatusChangedData status;
    int result = NVB_R_SUCCESS, step;

    if (!c || !c->initialized)
        return NVB_R_UNINITIALIZED;
    log_line(c, NVB_LL_INFO, "Starting %s", playParams.gameId ? playParams.gameId : "");
    if (!c->token)
        result = NVB_R_UNINITIALIZED_AUTHINFO;
    else if (c->playing)
        result = NVB_R_SESSION_ALREADY_BEING_PLAYED;
    else if (!(t = find_title(c, playParams.gameId)))
        result = NVB_R_INVALID_GAME_IDENTIFIER;
    else if (playParams.userAge < minimum_age(t))
        result = NVB_R_TITLE_NOT_AGE_APPROPRIATE;

    memset(&data, 0, sizeof data);
    if (result != NVB_R_SUCCESS)
    {
        log_line(c, NVB_LL_WARNING, "Game start failed: %d", result);
        data.errorCode = result;
        raise_event(c, NVB_EVT_GAME_START_FAILED, &data);
        return result;
    }

    for (step = 0; step <= NVB_LSC_PLAYING; step++)
    {
        status.queuePosition = step == 1 ? 1 : 0;
        status.percentLoaded = 20.0f * (step + 1);
        status.timeRemaining = (float)(NVB_LSC_PLAYING - step);
        status.statusMessage = step;
        log_line(c, NVB_LL_DEBUG, "Load status %d", step);
        if ((c->callbacks.flags & NVB_CB_LOADSTATUSCHANGED) && c->callbacks.OnLoadStatus)
            c->callbacks.OnLoadStatus(c->callbacks.loadStatusChangedUserData, &status);
    }

    c->playing = 1;
    data.gameConnected.videoWidth = playParams.videoSettings.width ? playParams.videoSettings.width : 1280;
    data.gameConnected.videoHeight = playParams.videoSettings.height ? playParams.videoSettings.height : 720;
    log_line(c, NVB_LL_INFO, "Connected to %s at %ux%u", t->gameId, data.gameConnected.videoWidth, data.gameConnected.videoHeight);
    raise_event(c, NVB_EVT_GAME_CONNECTED, &data);
    return NVB_R_SUCCESS;
}

int nvbStop(void *client)
{
    Client *c = client;
    NVbEventData data;
    if (!c || !c->initialized)
        return NVB_R_UNINITIALIZED;
    if (!c->playing)
        return NVB_R_NO_ACTIVE_SESSION_FOUND;
    c->playing = 0;
    log_line(c, NVB_LL_INFO, "Session stopped by user");
    memset(&data, 0, sizeof data);
    raise_event(c, NVB_EVT_GAME_EXITED_BY_USER, &data);
    return NVB_R_SUCCESS;
}

static long long now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec * 1000LL + ts.tv_nsec / 1000000;
}

/* Connects to host:port within the timeout; returns the milliseconds it took, or -1. */
static long long time_connect(const char *host, unsigned short port)
{
    struct addrinfo hints, *addresses, *a;
    struct pollfd poller;
    char service[8];
    long long start = now_ms(), took = -1;
    int error;
    socklen_t length = sizeof error;

    memset(&hints, 0, sizeof hints);
    hints.ai_socktype = SOCK_STREAM;
    snprintf(service, sizeof service, "%u", port);
    if (getaddrinfo(host, service, &hints, &addresses) != 0)
        return -1;
    for (a = addresses; a && took < 0; a = a->ai_next)
    {
        int fd = socket(a->ai_family, a->ai_socktype, a->ai_protocol);
        if (fd < 0)
            continue;
        fcntl(fd, F_SETFL, O_NONBLOCK);
        if (connect(fd, a->ai_addr, a->ai_addrlen) == 0)
            took = now_ms() - start;
        else if (errno == EINPROGRESS)
        {
            poller.fd = fd;
            poller.events = POLLOUT;
            if (poll(&poller, 1, CONNECT_TIMEOUT_MS) == 1
                && getsockopt(fd, SOL_SOCKET, SO_ERROR, &error, &length) == 0 && error == 0)
                took = now_ms() - start;
        }
        close(fd);
    }
    freeaddrinfo(addresses);
    return took;
}

int nvbCheckNetworkCapability(void *client, NVbNetworkCapabilityResults *results)
{
    Client *c = client;
    long long latency;
    if (!c || !c->initialized)
        return NVB_R_UNINITIALIZED;
    if (!results)
        return NVB_R_INVALID_PARAM;
    latency = time_connect(c->server, c->port);
    if (latency < 0)
    {
        log_line(c, NVB_LL_WARNING, "%s:%u not reachable", c->server, c->port);
        return NVB_R_SERVICE_NOT_REACHABLE;
    }
    results->latency = (unsigned long long)latency;
    results->latencyLimit = LATENCY_LIMIT_MS;
    return latency > LATENCY_LIMIT_MS ? NVB_R_INSUFFICIENT_NETWORK_CAPABILITY : NVB_R_CAPABLE;
}
