#!/usr/bin/env bash
# Stand-in for the Azure blob storage of exercise pictures: installs Azurite (npm) here if missing, starts azurite-blob on 127.0.0.1:10000 with its data in a temp folder, and makes the "images" container.
set -euo pipefail
dir="$(cd "$(dirname "$0")" && pwd)"
up() { (: </dev/tcp/127.0.0.1/10000) 2>/dev/null; }
if ! up; then
	[ -x "$dir/node_modules/.bin/azurite-blob" ] || npm install --prefix "$dir" --no-save --no-audit --no-fund azurite@3.35.0 >&2
	data="$(mktemp -d)"
	nohup "$dir/node_modules/.bin/azurite-blob" --blobHost 127.0.0.1 --blobPort 10000 --location "$data" --silent </dev/null >"$data/log" 2>&1 &
	echo "azurite-blob: pid $!, data in $data"
	for _ in $(seq 150); do up && break; sleep 0.2; done
fi
python3 - <<'PY'
import base64, hashlib, hmac, time, urllib.error, urllib.request
key = base64.b64decode("Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==")
h = {"x-ms-date": time.strftime("%a, %d %b %Y %H:%M:%S GMT", time.gmtime()), "x-ms-version": "2018-03-28"}
s = "PUT" + "\n" * 12 + "".join(f"{k}:{v}\n" for k, v in h.items()) + "/devstoreaccount1/devstoreaccount1/images\nrestype:container"
h["Authorization"] = "SharedKey devstoreaccount1:" + base64.b64encode(hmac.new(key, s.encode(), hashlib.sha256).digest()).decode()
try:
	urllib.request.urlopen(urllib.request.Request("http://127.0.0.1:10000/devstoreaccount1/images?restype=container", None, h, method="PUT"))
except urllib.error.HTTPError as e:
	if e.code != 409:
		raise
PY
