/* Stand-in for the Heyzap native bridge (social check-ins, scores and ads): each function that
   HeyzapLib declares prints its name and arguments to stdout; no service is reached. */
#include <stdio.h>

#define SAY(...) (printf("heyzapbridge: " __VA_ARGS__), printf("\n"), fflush(stdout))

void load(int flags) { SAY("load(%d)", flags); }
void promptCheckin(void) { SAY("promptCheckin()"); }
void showInterstitialAdForTag(const char *tag) { SAY("showInterstitialAdForTag(\"%s\")", tag); }
void showInterstitialAd(void) { SAY("showInterstitialAd()"); }
void showBannerAd(const char *position) { SAY("showBannerAd(\"%s\")", position); }
void showBannerAdForTag(const char *position, const char *tag) { SAY("showBannerAdForTag(\"%s\", \"%s\")", position, tag); }
void hideBannerAd(void) { SAY("hideBannerAd()"); }
void enableAds(void) { SAY("enableAds()"); }
void checkin(const char *message) { SAY("checkin(\"%s\")", message); }
int isSupported(void) { SAY("isSupported()"); return 1; }
void setFlags(int flags) { SAY("setFlags(%d)", flags); }
void submitScore(const char *score, const char *displayScore, const char *levelId) { SAY("submitScore(\"%s\", \"%s\", \"%s\")", score, displayScore, levelId); }
void showLeaderboards(const char *levelId) { SAY("showLeaderboards(\"%s\")", levelId); }
void showAchievements(void) { SAY("showAchievements()"); }
void unlockAchievement(const char *achievementIds) { SAY("unlockAchievement(\"%s\")", achievementIds); }
int isInterstitialAdAvailable(void) { SAY("isInterstitialAdAvailable()"); return 0; }
