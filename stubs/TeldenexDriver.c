/* Stand-in for the attenuator hardware and its driver library, which can't be had here.
 * It simulates one single-channel attenuator in memory: attenuation 0.0 to 63.0 dB in 0.5 dB
 * steps (values in tenths of dB), RF on/off and a profile of up to 100 points. It reports one
 * attached device, or none when the environment variable TELDENEX_DEVICES is 0.
 * Built by FenriRix/FenriRix.csproj into libTeldenexDriver.so. */
#include <stdlib.h>
#include <string.h>

#define MAX_ATTENUATION 630
#define ATTENUATION_STEP 5
#define PROFILE_MAX_LENGTH 100
#define MAX_DWELL 10000 /* ms */
#define MAX_IDLE 60000  /* ms */

static int attenuation, rf_on;
static unsigned short profile[PROFILE_MAX_LENGTH];
static unsigned profile_length, profile_dwell, profile_idle;

int tdx_GetNumDevices(void)
{
    const char *devices = getenv("TELDENEX_DEVICES");
    return devices && strcmp(devices, "0") == 0 ? 0 : 1;
}

int tdx_InitDevice(int id) { return id >= 0 && id < tdx_GetNumDevices() ? 0 : -1; }
int tdx_CloseDevice(int id) { return 0; }

int tdx_GetModelName(int id, char *name) { strcpy(name, "TDX-ATN63"); return (int)strlen(name); }
int tdx_GetSoftwareVersion(int id, char *version) { strcpy(version, "1.04"); return (int)strlen(version); }
int tdx_GetSerialNumber(int id) { return 24017; }
int tdx_GetMinAttenuation(int id) { return 0; }
int tdx_GetMaxAttenuation(int id) { return MAX_ATTENUATION; }
int tdx_GetMinAttenStep(int id) { return ATTENUATION_STEP; }
int tdx_GetNumChannels(int id) { return 1; }
int tdx_GetProfileMaxLength(int id) { return PROFILE_MAX_LENGTH; }
int tdx_GetAttenuation(int id) { return attenuation; }
int tdx_GetRFOn(int id) { return rf_on; }

int tdx_SetAttenuation(int id, int value)
{
    if (value < 0 || value > MAX_ATTENUATION || value % ATTENUATION_STEP != 0)
        return -1;
    attenuation = value;
    return 0;
}

int tdx_SetRFOn(int id, int on)
{
    rf_on = on != 0;
    return 0;
}

int tdx_SetProfile(int id, const unsigned short *points, unsigned length, unsigned dwell, unsigned idle)
{
    unsigned i;
    if (length < 1 || length > PROFILE_MAX_LENGTH || dwell < 1 || dwell >= MAX_DWELL || idle >= MAX_IDLE)
        return -1;
    for (i = 0; i < length; i++)
        if (points[i] > MAX_ATTENUATION)
            return -1;
    memcpy(profile, points, length * sizeof *points);
    profile_length = length;
    profile_dwell = dwell;
    profile_idle = idle;
    return 0;
}

int tdx_GetProfile(int id, unsigned short *points, unsigned *length, unsigned *dwell, unsigned *idle)
{
    memcpy(points, profile, profile_length * sizeof *points);
    *length = profile_length;
    *dwell = profile_dwell;
    *idle = profile_idle;
    return 0;
}
