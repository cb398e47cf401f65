/* Host fix, no project code: preloaded (LD_PRELOAD) into Mono on Debian 12, whose libgdiplus 6.1
 * with pango 1.50 cannot measure fonts of a PrivateFontCollection. libgdiplus sets a private font
 * map's FcConfig before adding the fonts, and pango reads the config's fonts only then; this wrapper
 * tells pango that such a config changed before each font is loaded through it. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <pango/pangofc-fontmap.h>

PangoFont *pango_font_map_load_font(PangoFontMap *fontmap, PangoContext *context, const PangoFontDescription *desc)
{
    static PangoFont *(*real)(PangoFontMap *, PangoContext *, const PangoFontDescription *);
    if (!real)
        real = dlsym(RTLD_NEXT, "pango_font_map_load_font");
    if (PANGO_IS_FC_FONT_MAP(fontmap) && pango_fc_font_map_get_config(PANGO_FC_FONT_MAP(fontmap)))
        pango_fc_font_map_config_changed(PANGO_FC_FONT_MAP(fontmap));
    return real(fontmap, context, desc);
}
