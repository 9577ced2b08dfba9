/*
 * Stand-in for the maker's MaterialDB.dll: a small material database with the four functions
 * that MaterialDBForm and MaterialDatabase call. Laser modes: 0 CO2 10.6 um, 1 fiber,
 * 2 CO2 9.3 um. Thickness is in mils. Strings are UTF-16, C# bool is a 4-byte int.
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>

typedef uint16_t wch;

typedef struct {
    int power, speed, ppi;
} laser_t;

typedef struct {
    int id, newer_id;   /* newer_id is the ID that replaced a legacy one, or 0 */
    const char *name;
    laser_t mode[3];    /* settings at 125 mils */
} material_t;

static const material_t materials[] = {
    { 1001, 0, "Cast acrylic",      { { 60, 20, 500 }, { 90, 10, 500 }, { 55, 22, 500 } } },
    { 1002, 0, "Anodized aluminum", { { 30, 80, 500 }, { 20, 90, 1000 }, { 28, 80, 500 } } },
    { 1003, 0, "Birch plywood",     { { 70, 15, 500 }, { 95, 8, 500 }, { 65, 16, 500 } } },
    { 1004, 0, "Leather",           { { 40, 40, 300 }, { 60, 30, 300 }, { 38, 42, 300 } } },
    { 1005, 0, "Cardboard",         { { 25, 60, 300 }, { 45, 40, 300 }, { 22, 65, 300 } } },
    { 1101, 1001, "Acrylic (legacy)" },
    { 1103, 1003, "Plywood (legacy)" },
};

/* The block GetMaterial fills and SelectMaterial writes into the driver's DEVMODE. */
typedef struct {
    int32_t id, mode, thickness, power, speed, ppi, passes;
    wch engraver[32];
} settings_t;

static const material_t *find(int id)
{
    size_t i;
    for (i = 0; i < sizeof materials / sizeof materials[0]; i++)
        if (materials[i].id == id)
            return materials[i].newer_id ? find(materials[i].newer_id) : &materials[i];
    return NULL;
}

static void engraver_name(const wch *name, char *out, size_t cap)
{
    size_t i;
    for (i = 0; name && name[i] && i + 1 < cap; i++) out[i] = name[i] < 0x80 ? (char)name[i] : '?';
    out[i] = 0;
}

int MatSettingsLen(void)
{
    return sizeof(settings_t);
}

/* Power grows with thickness from its value at 125 mils; past 100 % the cut takes more passes. */
int GetMaterial(int id, int mode, int thick, const wch *engraver, settings_t *out)
{
    const material_t *m = find(id);
    long power;
    size_t i;
    if (!m || mode < 0 || mode > 2 || thick <= 0 || !out) return 0;
    power = (long)m->mode[mode].power * thick / 125;
    memset(out, 0, sizeof *out);
    out->id = m->id;
    out->mode = mode;
    out->thickness = thick;
    out->passes = power > 100 ? (int)((power + 99) / 100) : 1;
    out->power = power < 1 ? 1 : (int)(power / out->passes);
    out->speed = m->mode[mode].speed;
    out->ppi = m->mode[mode].ppi;
    for (i = 0; engraver && engraver[i] && i < 31; i++) out->engraver[i] = engraver[i];
    return 1;
}

/* A DEVMODEW holds dmSize at byte 68 and dmDriverExtra at byte 70; the driver's own data follows dmSize. */
int SelectMaterial(const settings_t *settings, unsigned char *devmode)
{
    uint16_t size, extra;
    if (!settings || !devmode) return 0;
    memcpy(&size, devmode + 68, 2);
    memcpy(&extra, devmode + 70, 2);
    if (extra < sizeof *settings) return 0;
    memcpy(devmode + size, settings, sizeof *settings);
    return 1;
}

int SetEngraverMaterial(int id, int mode, int thick, const wch *engraver)
{
    const material_t *m = find(id);
    char name[128];
    if (!m || mode < 0 || mode > 2) return 0;
    engraver_name(engraver, name, sizeof name);
    fprintf(stderr, "MaterialDB stand-in: engraver %s set to material %d (%s), laser mode %d, %d mils\n",
            name, m->id, m->name, mode, thick);
    return m->id;
}
