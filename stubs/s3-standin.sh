#!/usr/bin/env bash
# Stand-in for Amazon S3, which can't be reached here: starts moto_server on 127.0.0.1 (in
# memory, so buckets are made anew each start), waits until it answers, creates the bucket of
# the hosted mode (example-clients, see AWS.LoadCredentials) and any bucket named after the port,
# and leaves it running. The program and the tests reach it through
# AWS_ENDPOINT_URL_S3=http://127.0.0.1:PORT.
# Usage: stubs/s3-standin.sh PORT [BUCKET ...]
set -eu
port=$1; shift
moto_server -H 127.0.0.1 -p "$port" > /tmp/s3-standin-$port.log 2>&1 &
for i in $(seq 1 100); do
    curl -s -o /dev/null "http://127.0.0.1:$port" && break
    sleep 0.2
done
for bucket in example-clients "$@"; do
    AWS_ACCESS_KEY_ID=x AWS_SECRET_ACCESS_KEY=y aws --endpoint-url "http://127.0.0.1:$port" \
        s3 mb "s3://$bucket" --region eu-west-1 > /dev/null 2>&1 || true  # already there
done
