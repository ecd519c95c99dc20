# Sourced by test.sh and start.sh: installs what is missing, starts PostgreSQL with the sample
# role and databases, starts Xvfb where there is no display, and puts the GCC stand-in on PATH.
set -e
need=""
for p in mono-complete libgdiplus xvfb postgresql; do dpkg -s $p >/dev/null 2>&1 || need="$need $p"; done
[ -z "$need" ] || { apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $need; }
pg_lsclusters -h | grep -q online || pg_ctlcluster $(pg_lsclusters -h | awk '{print $1, $2; exit}') start
su postgres -c "psql -q" <<'SQL'
DO $$BEGIN CREATE ROLE gcc LOGIN PASSWORD 'gcc-sample'; EXCEPTION WHEN duplicate_object THEN NULL; END$$;
SQL
for db in grooper_main grooper_test; do su postgres -c "createdb -O gcc $db" 2>/dev/null || true; done
if [ -z "$DISPLAY" ]; then
  export DISPLAY=:99
  Xvfb :99 -screen 0 1280x800x24 >/dev/null 2>&1 & sleep 2 # ends at once where :99 is served already
fi
export PATH="$PWD/stubs/bin:$PATH"
